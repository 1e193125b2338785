/*
 * Tests of the note editor page, rendered either alone with its sId parameter or through the App's
 * router at note/{id}, over storage seeded by PageTest. They check that a note opens with its
 * title, text, checklist items and colour selects. They also check that edits and new items are
 * saved and shown on the overview after the back arrow, and that colour changes restyle the page
 * and are kept.
 */
using Blazorise;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using mTodo.Models;
using mTodo.Pages;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace mTodo.Tests
{
    public class TodoListPageTests : PageTest
    {
        /// <summary>
        /// Each list item as its text input's value and whether its checkbox carries the checked
        /// attribute, in page order.
        /// </summary>
        private static (string, bool)[] Items<TComponent>(IRenderedComponent<TComponent> cut) where TComponent : IComponent
        {
            return cut.FindAll(".list-group-item").Select(i => (i.QuerySelector("input.form-control").GetAttribute("value"), i.QuerySelector("input[type=checkbox]").HasAttribute("checked"))).ToArray();
        }

        /// <summary>
        /// Renders the page directly, with the id as the string route parameter, then waits for the
        /// asynchronous load to fill the title input.
        /// </summary>
        private IRenderedComponent<TodoListPage> Open(int id, string title)
        {
            var page = Render<TodoListPage>(p => p.Add(x => x.sId, id.ToString()));
            page.WaitForAssertion(() => Assert.Equal(title, page.Find("input[placeholder=Title]").GetAttribute("value")));
            return page;
        }

        /// <summary>
        /// Navigates before rendering so the router shows the editor; use this where the test
        /// returns to the overview by the back arrow.
        /// </summary>
        private IRenderedComponent<App> OpenInApp(int id, string title)
        {
            Navigation.NavigateTo("note/" + id);
            var app = Render<App>();
            app.WaitForAssertion(() => Assert.Equal(title, app.Find("input[placeholder=Title]").GetAttribute("value")));
            return app;
        }

        [Fact]
        public void OpensTheNoteWithItsTextItemsAndColours()
        {
            var list = Checklist(2, "Chores", new TodoItem { Title = "dishes" }, new TodoItem { Title = "laundry", Completed = true });
            list.Color = Background.Warning;
            list.TextColor = TextColor.Danger;
            Save(Note(1, "Shopping", "milk"), list);

            var page = Open(2, "Chores");
            Assert.Equal(new[] { ("dishes", false), ("laundry", true) }, Items(page));
            // The first select holds the background and the second the text colour, each by its
            // enum name.
            Assert.Equal(new[] { "Warning", "Danger" }, page.FindAll("select").Select(s => s.GetAttribute("value")));

            // A plain note shows its text in a textarea instead of list items.
            Assert.Equal("milk", Open(1, "Shopping").Find("textarea").GetAttribute("value"));
        }

        [Fact]
        public async Task TitleAndTextAreSavedByTheBackButton()
        {
            Save(Note(1, "Shopping", "milk"));
            var app = OpenInApp(1, "Shopping");

            await app.Find("input[placeholder=Title]").InputAsync("Groceries");
            await app.Find("textarea").InputAsync("milk, eggs");
            // The back arrow saves the edited title and text and returns to the site root, where
            // the card shows both.
            await app.Find(".fa-arrow-left").ParentElement.ClickAsync(new());

            app.WaitForAssertion(() => Assert.Equal("Groceries", app.Find(".card-header button").TextContent));
            Assert.Equal("http://localhost/", Navigation.Uri);
            Assert.Equal("milk, eggs", app.Find(".card-text").TextContent.Trim());
        }

        [Fact]
        public async Task ChecklistItemsAreAddedTickedAndEdited()
        {
            Save(Checklist(1, "Chores"));
            var app = OpenInApp(1, "Chores");
            var enter = new KeyboardEventArgs { Key = "Enter" };

            // Items are added by the plus button or by Enter, and each add clears the input; an
            // input of spaces alone adds nothing.
            await app.Find("input[placeholder='List item']").InputAsync("dishes");
            await app.Find(".fa-plus").ParentElement.ClickAsync(new());
            Assert.Equal("", app.Find("input[placeholder='List item']").GetAttribute("value"));
            await app.Find("input[placeholder='List item']").InputAsync("laundry");
            await app.Find("input[placeholder='List item']").KeyUpAsync(enter);
            Assert.Equal("", app.Find("input[placeholder='List item']").GetAttribute("value"));
            await app.Find("input[placeholder='List item']").InputAsync("  ");
            await app.Find("input[placeholder='List item']").KeyUpAsync(enter);
            Assert.Equal(new[] { ("dishes", false), ("laundry", false) }, Items(app));

            // Ticking an item moves it below the unticked ones, so laundry is now at index 0.
            await app.FindAll(".list-group-item input[type=checkbox]")[0].ChangeAsync(true);
            Assert.Equal(new[] { ("laundry", false), ("dishes", true) }, Items(app));
            // Ticking laundry as well and then unticking the second row, dishes, brings dishes
            // back ahead of the ticked laundry.
            await app.FindAll(".list-group-item input[type=checkbox]")[0].ChangeAsync(true);
            await app.FindAll(".list-group-item input[type=checkbox]")[1].ChangeAsync(false);
            Assert.Equal(new[] { ("dishes", false), ("laundry", true) }, Items(app));
            // Typing in an item's text input renames that item.
            await app.FindAll(".list-group-item input.form-control")[0].InputAsync("wash dishes");

            await app.Find(".fa-arrow-left").ParentElement.ClickAsync(new());
            // The overview card lists only the unticked item, under its new name.
            app.WaitForAssertion(() => Assert.Equal(new[] { "wash dishes" }, app.FindAll(".card .list-group-item").Select(i => i.TextContent.Trim())));
        }

        [Fact]
        public async Task ColoursAreShownSavedAndKept()
        {
            Save(Note(1, "Shopping", "milk"));
            var page = Open(1, "Shopping");

            // The page restyles at once; the save is checked with Eventually, and a fresh render
            // then reads the colours back.
            await page.FindAll("select")[0].ChangeAsync("Warning");
            await page.FindAll("select")[1].ChangeAsync("Danger");

            Assert.Contains("bg-warning", page.Find(".card").ClassList);
            Assert.Contains("text-danger", page.Find("input[placeholder=Title]").ClassList);
            Assert.Contains("text-danger", page.Find("textarea").ClassList);
            Eventually(() => Assert.Equal((Background.Warning, TextColor.Danger), (Saved()[0].Color, Saved()[0].TextColor)));
            Assert.Equal(new[] { "Warning", "Danger" }, Open(1, "Shopping").FindAll("select").Select(s => s.GetAttribute("value")));
        }
    }
}
