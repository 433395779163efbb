/*
 * Shows health on a UI Slider and colors the fill from a gradient sampled at the slider's
 * normalized value, where 1 is full. SetMaxHealth sets both the range and the current value.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{  
    public Slider slider;
    public Gradient gradient;
    public Image fill;
    public static HealthBar instance;

    void Start(){
        instance = this;
    }

    public void SetMaxHealth(int health){
        slider.maxValue = health;
        slider.value = health;
        fill.color = gradient.Evaluate(1f);
    }

    public void DecreaseHealth(int damage){
        // The Slider clamps its value to its range, so repeated damage stops at the minimum.
        slider.value -= damage;
        fill.color = gradient.Evaluate(slider.normalizedValue);
    }

    public void SetHealth(int health){
        slider.value = health;
        fill.color = gradient.Evaluate(slider.normalizedValue);

    }

    public static HealthBar getInstance(){
        return instance;
    }
}
