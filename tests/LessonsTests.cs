using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LessonsTests : Game
{
    [Fact]
    public void LessonsListTheLessonsAndShowEachPage()
    {
        Play(NewGame().Concat(new[] { "click LessonsButton", "click Lesson3" }));
        Assert.Equal(new[] { "Nouns and Articles", "Subject-Verb Agreement", "Verb Tenses", "Reading for the Main Idea" },
            Enumerable.Range(1, 4).Select(i => GameObject.Find("Lesson" + i).GetComponentInChildren<Text>().text));
        Texture2D page = GameObject.Find("LessonPanel").GetComponent<RawImage>().texture;
        Assert.Equal((83, 60), (page.width, page.height));

        Assert.Equal("Dashboard", LastScene(Play(LoadGame().Concat(new[] { "click LessonsButton", "click BackButton" }))));
    }
}
