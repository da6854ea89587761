/*
 * Checks single rules apart from any screen journey: slide ordering through the private
 * GetIndexFromUniqID, reached by reflection; title trimming in BaseButton; the mp3-to-wav audio
 * fallback; and the doubling of SQL quotes.
 */
using System.Reflection;
using TMPro;

public class RuleTests : SceneTest
{
    [Fact]
    public void SlidesAreOrderedByTheNumberAfterTheUnderscore()
    {
        var index = typeof(LessonListing).GetMethod("GetIndexFromUniqID", BindingFlags.Instance | BindingFlags.NonPublic);
        var listing = new LessonListing();
        // Ids with no number after the underscore, such as k_x and plain, must sort before every
        // numbered one, and numbered ids sort by value, so 2 comes before 10.
        Assert.Equal(new[] { "k_x", "plain", "k_1", "k_2", "k_10" }, new[] { "k_10", "k_x", "k_2", "plain", "k_1" }.OrderBy(u => (int)index.Invoke(listing, new object[] { u })));
    }

    [Fact]
    public void TitlesKeepThePartAfterTheFirstDash()
    {
        var item = new BaseButton { titleTextArea = new TextMeshProUGUI() };
        string Shown(string text, bool trim = true)
        {
            item.SetTitleTextArea(text, trim);
            return item.titleTextArea.text;
        }
        Assert.Equal("Greetings", Shown("Unit 1 - Greetings"));
        // Only the part between the first and second dash is kept, and &#39 becomes an apostrophe.
        Assert.Equal("It's", Shown("Lesson 2 - It&#39s - fun"));
        Assert.Equal("Colours", Shown("Colours"));
        Assert.Equal("Unit 1 - Greetings", Shown("Unit 1 - Greetings", false));
    }

    [Fact]
    public void ASoundWithoutAnMp3FallsBackToTheWav()
    {
        var database = DatabaseManager.Instance;
        Assert.Equal("k11_1.mp3", Await(database.GetAudioClipFromSite("k11_1")).name);
        // k12_1 must fall back to its wav, and a name with neither file must give null.
        Assert.Equal("k12_1.wav", Await(database.GetAudioClipFromSite("k12_1")).name);
        Assert.Null(Await(database.GetAudioClipFromSite("missing")));
    }

    [Fact]
    public void SqlValuesHaveTheirQuotesDoubled()
    {
        Assert.Equal("O''Brien", DegreeListing.EscapeSqlValue("O'Brien"));
        Assert.Null(DegreeListing.EscapeSqlValue(null));
        // A title with a quote, once escaped, must run as a query and match no playlist row,
        // giving an empty JSON list.
        Assert.Equal("[]", Await(DatabaseManager.Instance.GetDataFromSite("playlist", "id", $"title = '{DegreeListing.EscapeSqlValue("Unit 1 - O'Brien")}'")));
    }
}
