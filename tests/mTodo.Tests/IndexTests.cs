/*
 * Tests of the notes overview page, rendered with bUnit over the in-memory storage from PageTest.
 * Most tests seed saved lists first, then render the Index page or the whole App. They drive the
 * card menus, search box, sort select and archive checkbox, and check both the card titles shown
 * and what ends up saved. Saves happen without waiting, so storage is checked through Eventually,
 * while the markup is checked right after each awaited event.
 */
using AngleSharp.Dom;
using Blazorise;
using Bunit;
using mTodo.Models;
using mTodo.Pages;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace mTodo.Tests
{
    public class IndexTests : PageTest
    {
        /// <summary>
        /// The text of each card header's full-width button, in page order; the tests treat it as
        /// the note's title.
        /// </summary>
        private static string[] Titles(IRenderedComponent<Index> index)
        {
            return index.FindAll(".card-header button.btn-block").Select(b => b.TextContent).ToArray();
        }

        /// <summary>
        /// Single throws if no card, or more than one card, has this title, so each test gives its
        /// notes distinct names.
        /// </summary>
        private static IElement Card(IRenderedComponent<Index> index, string title)
        {
            return index.FindAll(".card-columns > .card").Single(c => c.QuerySelector(".card-header button").TextContent == title);
        }

        /// <summary>
        /// Looks the card up again before each step, because each click re-renders the page and an
        /// element found earlier may no longer be current.
        /// </summary>
        private static async Task ChooseInMenu(IRenderedComponent<Index> index, string title, string action)
        {
            await Card(index, title).QuerySelector(".dropdown-toggle").ClickAsync(new());
            // Items are clicked only after the toggle has opened the menu; this fails the test
            // early if the dropdown did not get its show class.
            Assert.Contains("show", Card(index, title).QuerySelector(".dropdown-menu").ClassList);
            await Card(index, title).QuerySelectorAll(".dropdown-item button").Single(b => b.TextContent.Contains(action)).ClickAsync(new());
        }

        /// <summary>
        /// Saves the lists before rendering, because the page loads them from storage when it
        /// starts; that load answers asynchronously, so it waits until one card per list is shown.
        /// </summary>
        private IRenderedComponent<Index> RenderWith(params TodoList[] lists)
        {
            Save(lists);
            var index = Render<Index>();
            index.WaitForState(() => index.FindAll(".card").Count == lists.Length);
            return index;
        }

        [Fact]
        public void StartsOnTheNotesPage()
        {
            // bUnit starts at the site root, so the router shows the notes page, here with nothing
            // saved.
            var app = Render<App>();

            app.WaitForAssertion(() => Assert.Contains("No notes found.", app.Markup));
            Assert.Equal("mNotes", app.Find("h1").TextContent);
        }

        [Fact]
        public void SavedNotesShowAsCardsInTheirColours()
        {
            var note = Note(1, "Shopping", "milk");
            note.Color = Background.Warning;
            note.TextColor = TextColor.Info;
            var list = Checklist(2, "Chores", new TodoItem { Title = "dishes" }, new TodoItem { Title = "laundry", Completed = true });
            list.Color = Background.Dark;

            // Three cards: a note on warning with info text, a checklist on dark with one open and
            // one completed item, and a note whose colours are left unset.
            var cards = RenderWith(note, list, Note(3, "Plain")).FindAll(".card-columns > .card");

            Assert.Equal("card bg-warning", cards[0].ClassName);
            Assert.Contains("text-info", cards[0].QuerySelector(".card-header button").ClassList);
            Assert.Equal("milk", cards[0].QuerySelector(".card-text.text-info").TextContent.Trim());
            Assert.Equal("card bg-dark", cards[1].ClassName);
            // Only the open item is listed on the card; the completed laundry is not shown.
            Assert.Equal(new[] { "dishes" }, cards[1].QuerySelectorAll(".list-group-item").Select(i => i.TextContent.Trim()));
            Assert.Equal("card", cards[2].ClassName);
        }

        [Fact]
        public async Task NewListAndNewNoteAreSavedAndOpened()
        {
            var app = Render<App>();
            app.WaitForAssertion(() => Assert.Contains("No notes found.", app.Markup));

            // Creating a list saves it with id 1 and opens its editor; waiting for the item input
            // covers the asynchronous save and navigation.
            await Button(app, "New List").ClickAsync(new());
            app.WaitForAssertion(() => app.Find("input[placeholder='List item']"));
            Assert.Equal("http://localhost/note/1", Navigation.Uri);
            var list = Assert.Single(Saved());
            // A new checklist starts with an empty name, a light background and dark text.
            Assert.Equal((NoteType.check, "", Background.Light, TextColor.Dark), (list.NoteType, list.Name, list.Color, list.TextColor));

            // The click goes to the arrow icon's parent element, not to the icon itself.
            await app.Find(".fa-arrow-left").ParentElement.ClickAsync(new());
            app.WaitForAssertion(() => Assert.Single(app.FindAll(".card")));
            await Button(app, "New Note").ClickAsync(new());
            app.WaitForAssertion(() => app.Find("textarea"));
            Assert.Equal("http://localhost/note/2", Navigation.Uri);
            // The second new note gets id 2 and is saved as a plain note, beside the list.
            Assert.Equal(NoteType.note, Saved().Single(l => l.Id == 2).NoteType);
        }

        [Fact]
        public async Task SearchKeepsTitlesHoldingTheTextInAnyCase()
        {
            var index = RenderWith(Note(1, "Banana"), Note(2, "Apple"), Note(3, "Cherry"));

            // Matching ignores case: AN matches the "an" in Banana, and neither Apple nor Cherry
            // contains it.
            await index.Find("input[placeholder=Search]").InputAsync("AN");
            Assert.Equal(new[] { "Banana" }, Titles(index));

            // With no match, no cards remain and the empty message is shown.
            await index.Find("input[placeholder=Search]").InputAsync("zzz");
            Assert.Empty(Titles(index));
            Assert.Contains("No notes found.", index.Markup);
        }

        [Fact]
        public async Task SortReordersAndIsKeptAfterAReload()
        {
            // Creation days are Banana 1, Cherry 2 and Apple 3, so date order differs from title
            // order and each of the four sorts gives a different sequence.
            var index = RenderWith(Note(1, "Banana", day: 1), Note(2, "Apple", day: 3), Note(3, "Cherry", day: 2));

            await index.Find("select").ChangeAsync("Date");
            Assert.Equal(new[] { "Banana", "Cherry", "Apple" }, Titles(index));
            await index.Find("select").ChangeAsync("DateDesc");
            Assert.Equal(new[] { "Apple", "Cherry", "Banana" }, Titles(index));
            await index.Find("select").ChangeAsync("TitleDesc");
            Assert.Equal(new[] { "Cherry", "Banana", "Apple" }, Titles(index));
            await index.Find("select").ChangeAsync("Title");
            Assert.Equal(new[] { "Apple", "Banana", "Cherry" }, Titles(index));
            // The chosen sort is saved under UserPrefs; a freshly rendered Index reads it back,
            // shows the titles in that order and selects it.
            Eventually(() => Assert.Equal(SortBy.Title, JsonSerializer.Deserialize<UserPref>(Storage.Items["UserPrefs"]).SortBy));

            var reloaded = Render<Index>();
            reloaded.WaitForAssertion(() => Assert.Equal(new[] { "Apple", "Banana", "Cherry" }, Titles(reloaded)));
            Assert.Equal("Title", reloaded.Find("select").GetAttribute("value"));
        }

        [Fact]
        public async Task ArchiveMovesACardToTheArchiveAndBack()
        {
            var index = RenderWith(Note(1, "Banana"), Note(2, "Apple"));

            // Archiving hides the card from the default view and saves IsArchived on that note
            // only.
            await ChooseInMenu(index, "Banana", "Archive");
            Assert.Equal(new[] { "Apple" }, Titles(index));
            Eventually(() => Assert.True(Saved().Single(l => l.Id == 1).IsArchived));

            // Ticking the checkbox shows only archived cards, so only Banana appears; archiving it
            // again clears the flag and removes it from this view.
            await index.Find("input[type=checkbox]").ChangeAsync(true);
            Assert.Equal(new[] { "Banana" }, Titles(index));
            await ChooseInMenu(index, "Banana", "Archive");
            Assert.Empty(Titles(index));
            Eventually(() => Assert.False(Saved().Single(l => l.Id == 1).IsArchived));
        }

        [Fact]
        public async Task DeleteRemovesOnlyThatNote()
        {
            var index = RenderWith(Note(1, "Banana"), Note(2, "Apple"), Note(3, "Cherry"));

            await ChooseInMenu(index, "Apple", "Delete");

            Assert.Equal(new[] { "Banana", "Cherry" }, Titles(index));
            // The remaining saved ids keep their order, with only id 2 removed.
            Eventually(() => Assert.Equal(new[] { 1, 3 }, Saved().Select(l => l.Id)));
        }

        [Fact]
        public async Task EditAndTheTitleOpenTheNote()
        {
            var index = RenderWith(Note(1, "Banana"), Note(2, "Apple"));

            // Both the menu's Edit and the card's title button navigate to note/{id}.
            await ChooseInMenu(index, "Apple", "Edit");
            Assert.Equal("http://localhost/note/2", Navigation.Uri);

            await Card(index, "Banana").QuerySelector(".card-header button").ClickAsync(new());
            Assert.Equal("http://localhost/note/1", Navigation.Uri);
        }
    }
}
