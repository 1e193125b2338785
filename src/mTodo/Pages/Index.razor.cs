/*
 * Renders the home page as a grid of cards for the notes and checklists kept in browser local
 * storage, with controls to search, sort, create entries and switch between archived and active
 * ones. OnInitializedAsync replaces the default MyLists and UserPrefs with saved copies when their
 * keys exist. BuildRenderTree then draws each list that passes IsShown. The event handlers change
 * MyLists or UserPrefs in place, and those that change lists or the sort choice then write both
 * back through UpdateLocalStorage. Creating a note or checklist adds a blank entry, saves it, and
 * then navigates to that entry's note page by id.
 */
using Blazorise;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using mTodo.Models;
using Blazored.LocalStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace mTodo.Pages
{
    /// <summary>
    /// Mapping this component to "/" makes it the page shown at the application root.
    /// </summary>
    [Route("/")]
    public class Index:ComponentBase
    {
        /// <summary>
        /// Used only by NavToNote to move to an entry's note page.
        /// </summary>
        [Inject]
        private NavigationManager NavigationManager { get; set; }
        /// <summary>
        /// Holds both MyLists and UserPrefs, each stored under its own key and read back with the
        /// same type it was written with.
        /// </summary>
        [Inject]
        private ILocalStorageService LocalStore { get; set; }
        /// <summary>
        /// These defaults stay in effect until OnInitializedAsync finds saved preferences. The
        /// empty SearchString makes IsShown accept every name, because any string Contains the
        /// empty string.
        /// </summary>
        private UserPref UserPrefs  = new UserPref() { SearchString = "", ShowArchive = false, SortBy = SortBy.DateDesc, Theme = Models.Theme.Light };
        /// <summary>
        /// Changing this key or MyListsKey would leave data already saved under the old key unread,
        /// and the page would start from the defaults.
        /// </summary>
        private string UserPrefsKey = "UserPrefs";
        private string MyListsKey = "MyLists";
        /// <summary>
        /// Master collection of every entry, archived or not. Rendering filters it without copying
        /// back, and its current order is the order the cards appear in.
        /// </summary>
        private List<TodoList> MyLists = new List<TodoList>();
        /// <summary>
        /// Read only by AddList, which uses it as the name of the list it creates.
        /// </summary>
        public string NewListName;

        /// <summary>
        /// Builds the render tree by hand. Each sequence number is a fixed literal tied to its
        /// source position, and Blazor's diff uses it to match frames between renders. Inside the
        /// loops the same numbers repeat on every iteration, so they must stay constant rather than
        /// be computed or renumbered per item.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h1>mNotes</h1>\r\n");
            // The top Container holds two rows: one with the search box, and one with the two
            // create buttons, the sort selector and the archive toggle.
            builder.OpenComponent<Container>(1);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(container =>
            {
                container.AddMarkupContent(3, "\r\n    ");
                container.OpenComponent<Row>(4);
                container.AddAttribute(5, "Padding", Padding.Is2.FromBottom);
                container.AddAttribute(6, "ChildContent", (RenderFragment)(row =>
                {
                    row.AddMarkupContent(7, "\r\n        ");
                    row.OpenComponent<Column>(8);
                    row.AddAttribute(9, "ColumnSize", ColumnSize.Is12);
                    row.AddAttribute(10, "ChildContent", (RenderFragment)(column =>
                    {
                        column.AddMarkupContent(11, "\r\n            ");
                        column.OpenComponent<TextEdit>(12);
                        column.AddAttribute(13, "Placeholder", "Search");
                        // The box shows the stored search text. TextChanged calls Search, and
                        // because the callback is created with this component as receiver, the
                        // page re-renders afterward and the card filter is applied again.
                        column.AddAttribute(14, "Text", UserPrefs.SearchString);
                        column.AddAttribute(15, "TextChanged", EventCallback.Factory.Create<string>(this, Search));
                        column.CloseComponent();
                        column.AddMarkupContent(16, "\r\n        ");
                    }));
                    row.CloseComponent();
                    row.AddMarkupContent(17, "\r\n    ");
                }));
                container.CloseComponent();
                container.AddMarkupContent(18, "\r\n    ");
                container.OpenComponent<Row>(19);
                container.AddAttribute(20, "Padding", Padding.Is2.FromBottom);
                container.AddAttribute(21, "ChildContent", (RenderFragment)(row =>
                {
                    row.AddMarkupContent(22, "\r\n        ");
                    row.OpenComponent<Column>(23);
                    // Blazorise fluent size: 3 of 12 grid columns on desktop (four controls per
                    // row), 6 on tablet (two per row), and 12 below that (one per row).
                    row.AddAttribute(24, "ColumnSize", ColumnSize.Is3.OnDesktop.Is6.OnTablet.Is12);
                    row.AddAttribute(25, "ChildContent", (RenderFragment)(column =>
                    {
                        column.AddMarkupContent(26, "\r\n            ");
                        column.OpenComponent<Button>(27);
                        column.AddAttribute(28, "IsBlock", true);
                        column.AddAttribute(29, "Color", Color.Primary);
                        // NewNote returns a Task; the EventCallback awaits it, so the page
                        // re-renders only after the new entry is saved and navigation has started.
                        column.AddAttribute(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NewNote));
                        column.AddAttribute(31, "ChildContent", (RenderFragment)(button =>
                        {
                            button.AddMarkupContent(32, "<i class=\"far fa-sticky-note\"></i> New Note");
                        }));
                        column.CloseComponent();
                        column.AddMarkupContent(33, "\r\n        ");
                    }));
                    row.CloseComponent();
                    row.AddMarkupContent(34, "\r\n        ");
                    row.OpenComponent<Column>(35);
                    row.AddAttribute(36, "ColumnSize", ColumnSize.Is3.OnDesktop.Is6.OnTablet.Is12);
                    row.AddAttribute(37, "ChildContent", (RenderFragment)(column =>
                    {
                        column.AddMarkupContent(38, "\r\n            ");
                        column.OpenComponent<Button>(39);
                        column.AddAttribute(40, "IsBlock", true);
                        column.AddAttribute(41, "Color", Color.Primary);
                        column.AddAttribute(42, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, NewChecklist));
                        column.AddAttribute(43, "ChildContent", (RenderFragment)(button =>
                        {
                            button.AddMarkupContent(44, "<i class=\"far fa-check-square\"></i> New List");
                        }));
                        column.CloseComponent();
                        column.AddMarkupContent(45, "\r\n        ");
                    }));
                    row.CloseComponent();
                    row.AddMarkupContent(46, "\r\n        ");
                    row.OpenComponent<Column>(47);
                    row.AddAttribute(48, "ColumnSize", ColumnSize.Is3.OnDesktop.Is6.OnTablet.Is12);
                    row.AddAttribute(49, "ChildContent", (RenderFragment)(column =>
                    {
                        column.AddMarkupContent(50, "\r\n            ");
                        column.OpenComponent<SelectEdit<SortBy>>(51);
                        // The selector shows the stored sort choice. Picking another value goes to
                        // OnSortChanged, which reorders MyLists and saves it.
                        column.AddAttribute(52, "SelectedValue", UserPrefs.SortBy);
                        column.AddAttribute(53, "SelectedValueChanged", EventCallback.Factory.Create<SortBy>(this, OnSortChanged));
                        column.AddAttribute(54, "ChildContent", (RenderFragment)(select =>
                        {
                            select.AddMarkupContent(55, "\r\n                ");
                            select.OpenComponent<SelectItem<SortBy>>(56);
                            select.AddAttribute(57, "Value", SortBy.Date);
                            select.AddAttribute(58, "ChildContent", (RenderFragment)(item =>
                            {
                                item.AddMarkupContent(59, "<i class=\"fas fa-sort-amount-up\"></i> Date");
                            }));
                            select.CloseComponent();
                            select.AddMarkupContent(60, "\r\n                ");
                            select.OpenComponent<SelectItem<SortBy>>(61);
                            select.AddAttribute(62, "Value", SortBy.DateDesc);
                            select.AddAttribute(63, "ChildContent", (RenderFragment)(item =>
                            {
                                item.AddMarkupContent(64, "<i class=\"fas fa-sort-amount-down\"></i> Date Desc");
                            }));
                            select.CloseComponent();
                            select.AddMarkupContent(65, "\r\n                ");
                            select.OpenComponent<SelectItem<SortBy>>(66);
                            select.AddAttribute(67, "Value", SortBy.Title);
                            select.AddAttribute(68, "ChildContent", (RenderFragment)(item =>
                            {
                                item.AddMarkupContent(69, "<i class=\"fas fa-sort-alpha-up\"></i> Title");
                            }));
                            select.CloseComponent();
                            select.AddMarkupContent(70, "\r\n                ");
                            select.OpenComponent<SelectItem<SortBy>>(71);
                            select.AddAttribute(72, "Value", SortBy.TitleDesc);
                            select.AddAttribute(73, "ChildContent", (RenderFragment)(item =>
                            {
                                item.AddMarkupContent(74, "<i class=\"fas fa-sort-alpha-down\"></i> Title Desc");
                            }));
                            select.CloseComponent();
                            select.AddMarkupContent(75, "\r\n            ");
                        }));
                        column.CloseComponent();
                        column.AddMarkupContent(76, "\r\n        ");
                    }));
                    row.CloseComponent();
                    row.AddMarkupContent(77, "\r\n        ");
                    row.OpenComponent<Column>(78);
                    row.AddAttribute(79, "ColumnSize", ColumnSize.Is3.OnDesktop.Is6.OnTablet.Is12);
                    row.AddAttribute(80, "ChildContent", (RenderFragment)(column =>
                    {
                        column.AddMarkupContent(81, "\r\n            ");
                        column.OpenComponent<Field>(82);
                        column.AddAttribute(83, "ChildContent", (RenderFragment)(field =>
                        {
                            field.AddMarkupContent(84, "\r\n                ");
                            field.OpenComponent<CheckEdit>(85);
                            field.AddAttribute(86, "Padding", Padding.Is2.FromTop);
                            field.AddAttribute(87, "Style", "vertical-align:middle");
                            // Two-way binding on the archive flag. The lambda only sets
                            // UserPrefs.ShowArchive, so the change is re-rendered at once but
                            // reaches storage only when some other handler later calls
                            // UpdateLocalStorage.
                            field.AddAttribute(88, "Checked", UserPrefs.ShowArchive);
                            field.AddAttribute(89, "CheckedChanged", EventCallback.Factory.Create<bool>(this, value => UserPrefs.ShowArchive = value));
                            // Supplies the bound property as an expression alongside Checked and
                            // CheckedChanged, in the form Blazor's two-way binding uses for
                            // inputs.
                            field.AddAttribute(90, "CheckedExpression", (Expression<Func<bool>>)(() => UserPrefs.ShowArchive));
                            field.AddAttribute(91, "ChildContent", (RenderFragment)(check =>
                            {
                                check.AddMarkupContent(92, "<i class=\"fas fa-archive\"></i> Archive");
                            }));
                            field.CloseComponent();
                            field.AddMarkupContent(93, "\r\n            ");
                        }));
                        column.CloseComponent();
                        column.AddMarkupContent(94, "\r\n        ");
                    }));
                    row.CloseComponent();
                    row.AddMarkupContent(95, "\r\n    ");
                }));
                container.CloseComponent();
                container.AddMarkupContent(96, "\r\n");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(97, "\r\n\r\n");
            builder.OpenElement(98, "div");
            builder.AddAttribute(99, "class", "card-columns");
            builder.AddMarkupContent(100, "\r\n");
            foreach (var todoList in MyLists.Where(IsShown).ToList())
            {
                builder.AddContent(101, "        ");
                builder.OpenComponent<Card>(102);
                // Card background comes from the list's stored Color. New entries made by
                // AddNewItem start as Background.Light.
                builder.AddAttribute(103, "Background", todoList.Color);
                builder.AddAttribute(104, "ChildContent", (RenderFragment)(card =>
                {
                    card.AddMarkupContent(105, "\r\n            ");
                    card.OpenComponent<CardHeader>(106);
                    card.AddAttribute(107, "ChildContent", (RenderFragment)(header =>
                    {
                        header.AddMarkupContent(108, "\r\n                ");
                        header.OpenComponent<Dropdown>(109);
                        header.AddAttribute(110, "Class", "btn-block");
                        header.AddAttribute(111, "ChildContent", (RenderFragment)(dropdown =>
                        {
                            dropdown.AddMarkupContent(112, "\r\n                    ");
                            dropdown.OpenComponent<Button>(113);
                            dropdown.AddAttribute(114, "style", "font-size:large");
                            dropdown.AddAttribute(115, "IsBlock", true);
                            dropdown.AddAttribute(116, "Class", Utils.ColorToClass(todoList.TextColor));
                            // The large header button shows the list name, and clicking it opens
                            // the note page for this list, the same target as the Edit menu item.
                            dropdown.AddAttribute(117, "Clicked", EventCallback.Factory.Create(this, () => NavToNote(todoList.Id)));
                            dropdown.AddAttribute(118, "ChildContent", (RenderFragment)(button =>
                            {
                                button.AddContent(119, todoList.Name);
                            }));
                            dropdown.CloseComponent();
                            dropdown.AddMarkupContent(120, "\r\n                    ");
                            dropdown.OpenComponent<DropdownToggle>(121);
                            // A split toggle gives the menu its own caret, so clicking the name
                            // navigates while the caret opens Edit, Archive and Delete.
                            dropdown.AddAttribute(122, "IsSplit", true);
                            dropdown.CloseComponent();
                            dropdown.AddMarkupContent(123, "\r\n                    ");
                            dropdown.OpenComponent<DropdownMenu>(124);
                            dropdown.AddAttribute(125, "Class", Utils.ColorToClass(todoList.Color));
                            dropdown.AddAttribute(126, "ChildContent", (RenderFragment)(menu =>
                            {
                                menu.AddMarkupContent(127, "\r\n                        ");
                                menu.OpenComponent<DropdownItem>(128);
                                menu.AddAttribute(129, "ChildContent", (RenderFragment)(menuItem =>
                                {
                                    menuItem.OpenComponent<Button>(130);
                                    menuItem.AddAttribute(131, "Class", Utils.ColorToClass(todoList.TextColor));
                                    menuItem.AddAttribute(132, "Clicked", EventCallback.Factory.Create(this, () => NavToNote(todoList.Id)));
                                    menuItem.AddAttribute(133, "ChildContent", (RenderFragment)(button =>
                                    {
                                        button.AddMarkupContent(134, "<i class=\"fas fa-edit\"></i> Edit");
                                    }));
                                    menuItem.CloseComponent();
                                }));
                                menu.CloseComponent();
                                menu.AddMarkupContent(135, "\r\n                        ");
                                menu.OpenComponent<DropdownItem>(136);
                                menu.AddAttribute(137, "ChildContent", (RenderFragment)(menuItem =>
                                {
                                    menuItem.OpenComponent<Button>(138);
                                    menuItem.AddAttribute(139, "Class", Utils.ColorToClass(todoList.TextColor));
                                    // Archive toggles the flag, so on the archived view the same
                                    // item moves the entry back to the active view. After the
                                    // re-render the card disappears from whichever view is
                                    // showing.
                                    menuItem.AddAttribute(140, "Clicked", EventCallback.Factory.Create(this, () => ArchiveList(todoList.Id)));
                                    menuItem.AddAttribute(141, "ChildContent", (RenderFragment)(button =>
                                    {
                                        button.AddMarkupContent(142, "<i class=\"fas fa-archive\"></i> Archive");
                                    }));
                                    menuItem.CloseComponent();
                                }));
                                menu.CloseComponent();
                                menu.AddMarkupContent(143, "\r\n                        ");
                                menu.OpenComponent<DropdownItem>(144);
                                menu.AddAttribute(145, "ChildContent", (RenderFragment)(menuItem =>
                                {
                                    menuItem.OpenComponent<Button>(146);
                                    menuItem.AddAttribute(147, "Class", Utils.ColorToClass(todoList.TextColor));
                                    // Delete removes the entry from MyLists by id and saves at
                                    // once. This page asks for no confirmation.
                                    menuItem.AddAttribute(148, "Clicked", EventCallback.Factory.Create(this, () => DeleteList(todoList.Id)));
                                    menuItem.AddAttribute(149, "ChildContent", (RenderFragment)(button =>
                                    {
                                        button.AddMarkupContent(150, "<i class=\"fas fa-trash-alt\"></i> Delete");
                                    }));
                                    menuItem.CloseComponent();
                                }));
                                menu.CloseComponent();
                                menu.AddMarkupContent(151, "\r\n                    ");
                            }));
                            dropdown.CloseComponent();
                            dropdown.AddMarkupContent(152, "\r\n                ");
                        }));
                        header.CloseComponent();
                        header.AddMarkupContent(153, "\r\n            ");
                    }));
                    card.CloseComponent();
                    card.AddMarkupContent(154, "\r\n            ");
                    card.OpenComponent<CardBody>(155);
                    card.AddAttribute(156, "ChildContent", (RenderFragment)(body =>
                    {
                        body.AddMarkupContent(157, "\r\n");
                        // Checklists show only the titles of items not yet completed. For example,
                        // items "milk" (completed) and "eggs" give a card listing just "eggs".
                        // Every other NoteType shows the free-text Note instead.
                        if (todoList.NoteType == NoteType.check)
                        {
                            body.AddContent(158, "                    ");
                            body.OpenComponent<ListGroup>(159);
                            body.AddAttribute(160, "Class", "bg-transparent list-group list-group-flush");
                            body.AddAttribute(161, "ChildContent", (RenderFragment)(listGroup =>
                            {
                                listGroup.AddMarkupContent(162, "\r\n");
                                foreach (var item in todoList.TodoItems.Where(i => !i.Completed).ToList())
                                {
                                    listGroup.AddContent(163, "                            ");
                                    listGroup.OpenComponent<ListGroupItem>(164);
                                    listGroup.AddAttribute(165, "Class", "bg-transparent");
                                    listGroup.AddAttribute(166, "ChildContent", (RenderFragment)(listItem =>
                                    {
                                        listItem.AddMarkupContent(167, "\r\n                                ");
                                        listItem.AddContent(168, item.Title);
                                        listItem.AddMarkupContent(169, "\r\n                            ");
                                    }));
                                    listGroup.CloseComponent();
                                    listGroup.AddMarkupContent(170, "\r\n");
                                }
                                listGroup.AddContent(171, "                    ");
                            }));
                            body.CloseComponent();
                            body.AddMarkupContent(172, "\r\n");
                        }
                        else
                        {
                            body.AddContent(173, "                    ");
                            // The note text is drawn in the list's TextColor, the same colour
                            // whose class is applied to the header and menu buttons.
                            body.OpenComponent<CardText>(174);
                            body.AddAttribute(175, "Color", todoList.TextColor);
                            body.AddAttribute(176, "ChildContent", (RenderFragment)(text =>
                            {
                                text.AddMarkupContent(177, "\r\n                        ");
                                text.AddContent(178, todoList.Note);
                                text.AddMarkupContent(179, "\r\n                    ");
                            }));
                            body.CloseComponent();
                            body.AddMarkupContent(180, "\r\n");
                        }
                        body.AddContent(181, "            ");
                    }));
                    card.CloseComponent();
                    card.AddMarkupContent(182, "\r\n        ");
                }));
                builder.CloseComponent();
                builder.AddMarkupContent(183, "\r\n");
            }
            builder.CloseElement();
            builder.AddMarkupContent(184, "\r\n");
            // Runs the same filter again after the card loop. The message appears when nothing
            // passes, e.g. storage is empty, the search matches no name, or the archive view is on
            // and nothing is archived.
            if (MyLists.Where(IsShown).ToList().Count == 0)
            {
                builder.AddContent(185, "        ");
                builder.AddMarkupContent(186, "<div>\r\n            No notes found.\r\n        </div>\r\n");
            }
        }

        /// <summary>
        /// Keeps a list when its name contains the search text, ignoring case, and its archive flag
        /// matches the current view. For example, search "gro" keeps an active "Groceries" while
        /// ShowArchive is false, but not once it is archived. Name and SearchString must be
        /// non-null, since ToLower is called on both.
        /// </summary>
        private bool IsShown(TodoList l)
        {
            return l.Name.ToLower().Contains(UserPrefs.SearchString.ToLower()) && (UserPrefs.ShowArchive ? l.IsArchived : !l.IsArchived);
        }

        /// <summary>
        /// Gives the new list the next id after the current highest: ids 2 and 7 give 8, and an
        /// empty collection gives 0. The name comes from NewListName. The whole collection is then
        /// written back to storage.
        /// </summary>
        private void AddList()
        {
            int id = 0;
            if(MyLists.Any())
            {
                id = MyLists.Max(l => l.Id) + 1;
            }
            MyLists.Add(new TodoList()
            {
                Id           = id,
                Name         = NewListName,
                TodoItems    = new List<TodoItem>(),
                Color        = Background.Light,
            });
            UpdateLocalStorage();
        }
        /// <summary>
        /// Stores the new choice and replaces MyLists with a re-sorted copy, so the display order
        /// changes. Because the sorted collection is saved, OnInitializedAsync later reloads it in
        /// that order. Title sorting uses the default string comparer on Name.
        /// </summary>
        private void OnSortChanged(SortBy sortVal)
        {
            UserPrefs.SortBy = sortVal;
            if(UserPrefs.SortBy == SortBy.Date)
            {
                MyLists = MyLists.OrderBy(l => l.DateCreated).ToList();
            }
            else if (UserPrefs.SortBy == SortBy.DateDesc)
            {
                MyLists = MyLists.OrderByDescending(l => l.DateCreated).ToList();
            }
            else if (UserPrefs.SortBy == SortBy.Title)
            {
                MyLists = MyLists.OrderBy(l => l.Name).ToList();
            }
            else if (UserPrefs.SortBy == SortBy.TitleDesc)
            {
                MyLists = MyLists.OrderByDescending(l => l.Name).ToList();
            }
            // The save task is discarded, so this handler returns and the page re-renders without
            // waiting for the write to finish.
            _ = UpdateLocalStorage();
        }

        /// <summary>
        /// Loads each saved value only when its key exists. Otherwise MyLists stays empty and
        /// UserPrefs keeps its field defaults. The lists are read before the preferences, and
        /// rendering after this uses whatever was found.
        /// </summary>
        protected async override Task OnInitializedAsync()
        {
            var hasSavedLists = await LocalStore.ContainKeyAsync(MyListsKey);
            if (hasSavedLists)
            {
                MyLists = await LocalStore.GetItemAsync<List<TodoList>>(MyListsKey);
            }
            var hasUserPrefs = await LocalStore.ContainKeyAsync(UserPrefsKey);
            if (hasUserPrefs)
            {
                UserPrefs = await LocalStore.GetItemAsync<UserPref>(UserPrefsKey);
            }

        }

        /// <summary>
        /// Writes the whole MyLists collection and then UserPrefs, each under its own key. Every
        /// save rewrites both, so a sort change also persists the current search text and archive
        /// flag.
        /// </summary>
        public async Task UpdateLocalStorage()
        {
            await LocalStore.SetItemAsync(MyListsKey,MyLists);
            await LocalStore.SetItemAsync(UserPrefsKey, UserPrefs);
        }

        /// <summary>
        /// Looks up the first list with the given id and removes it, then saves without waiting.
        /// </summary>
        private void DeleteList(int id)
        {
            MyLists.Remove(MyLists.Where(l => l.Id == id).FirstOrDefault());
            _ = UpdateLocalStorage();
        }
        /// <summary>
        /// Flips IsArchived on the first list with the given id and saves without waiting. The
        /// entry stays in MyLists, and only IsShown moves it between the two views.
        /// </summary>
        private void ArchiveList(int id)
        {
            var list = MyLists.Where(l => l.Id == id).FirstOrDefault();
            if (!list.IsArchived)
            {
                list.IsArchived = true;
            }
            else
            {
                list.IsArchived = false;
            }
            _ = UpdateLocalStorage();
        }
        /// <summary>
        /// Shared by the two create buttons: NewNote asks AddNewItem for a free-text note, and
        /// NewChecklist for a checklist.
        /// </summary>
        private Task NewNote()
        {
            return AddNewItem(NoteType.note);

        }
        private Task NewChecklist()
        {
            return AddNewItem(NoteType.check);

        }
        /// <summary>
        /// Builds a blank entry stamped with the current local time, adds it to MyLists, saves, and
        /// then opens its note page. The id is one past the highest existing id, e.g. ids 3 and 5
        /// give 6, so ids stay unique while the collection holds them.
        /// </summary>
        private async Task AddNewItem(NoteType type)
        {
            int id = 0;
            if (MyLists.Any())
            {
                id = MyLists.Max(l => l.Id) + 1;
            }
            else
            {
                // With no lists, numbering starts at 1.
                id = 1;
            }
            var newItem = new TodoList()
            {
                Id = id,
                DateCreated = DateTime.Now,
				Note = "",
                Name = "",
                TodoItems = new List<TodoItem>(),
                NoteType = type,
                Color = Background.Light,
				TextColor = TextColor.Dark
            };
            MyLists.Add(newItem);
            // Awaited, unlike the other saves, so the new entry is fully written to storage before
            // NavToNote leaves this page.
            await UpdateLocalStorage();
            NavToNote(id);
        }
        private void NavToNote(int id)
        {
            // Navigates to "note/{id}", e.g. "note/6". Passing false for forceLoad keeps the
            // navigation client-side instead of reloading the app.
            NavigationManager.NavigateTo("note/" + id.ToString(), false);
        }
        /// <summary>
        /// Stores the search text, turning null into the empty string so that IsShown can call
        /// ToLower on it. The text is not saved here; it reaches storage only with the next
        /// UpdateLocalStorage call.
        /// </summary>
        private void Search(string value)
        {
            if(value != null)
            {
                UserPrefs.SearchString = value;
            }
            else
            {
                UserPrefs.SearchString = "";
            }
        }
    }
}
