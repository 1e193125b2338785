using Bunit;
using Xunit;

namespace mTodo.Tests
{
    public class IndexTests : PageTest
    {
        [Fact]
        public void StartsOnTheNotesPage()
        {
            var app = Render<App>();

            app.WaitForAssertion(() => Assert.Contains("No notes found.", app.Markup));
            Assert.Equal("mNotes", app.Find("h1").TextContent);
        }
    }
}
