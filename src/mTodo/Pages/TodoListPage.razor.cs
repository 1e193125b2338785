/*
 * Renders and edits one saved note page, either a checklist or a free-text note, built in code
 * from Blazorise components instead of Razor markup. On initialization it loads the whole
 * collection of lists from browser local storage, picks the one whose Id matches the route and
 * keeps it in _todoList. Because that object is an element of MyLists, edits made through the
 * bound inputs change the collection in place, and each UpdateLocalStorage call writes the whole
 * collection back under one key. Adding an item, changing either color and pressing the back
 * button save. Title, note text, item text and check toggles only change memory until the next
 * such save.
 */
using mTodo.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Blazored.LocalStorage;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Blazorise;
using Microsoft.AspNetCore.Components.Web;
using System.Threading.Tasks;

namespace mTodo.Pages
{
    /// <summary>
    /// The page opens with or without a number in the path; without one, Id stays 0, so the list
    /// whose Id is 0, if any, is the one shown.
    /// </summary>
    [Route("/note"),Route("/note/{sId}")]
    public class TodoListPage : ComponentBase
    {
        [Inject]
        private NavigationManager NavigationManager { get; set; }

        [Inject]
        private ILocalStorageService LocalStore { get; set; }

        [Parameter]
        public string sId { get; set; }

        /// <summary>
        /// Numeric form of sId, set in OnInitializedAsync; it stays 0 when the route has no
        /// segment.
        /// </summary>
        public int Id;

        /// <summary>
        /// CSS classes derived from the chosen colors. ColorClass styles the background picker,
        /// TextColorClass the text picker, and TextAndBgColorClass every text input on the card,
        /// making it transparent and borderless in the chosen text color.
        /// </summary>
        private string ColorClass = "";
        private string TextColorClass = "";
        private string TextAndBgColorClass = "";

        private string MyListsKey = "MyLists"; //the key we use to save/get our notes from local storage
        /// <summary>
        /// Whole collection as read from storage; _todoList points into it, so saving this list
        /// also saves the open note.
        /// </summary>
        private List<TodoList> MyLists = new List<TodoList>();

        /// <summary>
        /// Text of the new-item box in checklist mode; cleared after each successful add.
        /// </summary>
        private string newTodo;

        //create some placeholder values. these will be changed when the notes are loaded
        public TodoList _todoList = new TodoList
        {
            Name = "",
            TodoItems = new List<TodoItem>(),
        };

        /// <summary>
        /// Sequence numbers are fixed per source position so the renderer's diff can match frames
        /// between renders; each nested RenderFragment starts its own numbering at 0.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Container>(0);
            builder.AddAttribute(1, "Padding", Padding.Is2.FromTop.Is2.FromBottom);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)BuildToolbar);
            builder.CloseComponent();

            builder.OpenComponent<Card>(3);
            // The card background follows the list's stored color, so OnColorChanged repaints the
            // card on the next render.
            builder.AddAttribute(4, "Background", _todoList.Color);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)BuildCard);
            builder.CloseComponent();
        }

        /// <summary>
        /// A row of three equal columns, 4 of 12 each: back button, background picker, text color
        /// picker.
        /// </summary>
        private void BuildToolbar(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Row>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(row =>
            {
                //back button
                row.OpenComponent<Column>(0);
                row.AddAttribute(1, "ColumnSize", ColumnSize.Is4);
                row.AddAttribute(2, "ChildContent", (RenderFragment)(column =>
                {
                    column.OpenComponent<Button>(0);
                    column.AddAttribute(1, "IsBlock", true);
                    column.AddAttribute(2, "Color", Color.Primary);
                    // Return is async and the button awaits it, so the save finishes before
                    // navigation.
                    column.AddAttribute(3, "Clicked", EventCallback.Factory.Create(this, Return));
                    column.AddAttribute(4, "ChildContent", (RenderFragment)(button =>
                        button.AddMarkupContent(0, "<span class=\"fas fa-arrow-left\" aria-hidden=\"true\"></span>")));
                    column.CloseComponent();
                }));
                row.CloseComponent();

                //background color picker
                row.OpenComponent<Column>(3);
                row.AddAttribute(4, "ColumnSize", ColumnSize.Is4);
                row.AddAttribute(5, "ChildContent", (RenderFragment)(column =>
                {
                    column.OpenComponent<SelectEdit<Background>>(0);
                    // The picker itself is colored with the class of the current background,
                    // giving a preview of the choice.
                    column.AddAttribute(1, "Class", ColorClass);
                    column.AddAttribute(2, "SelectedValue", _todoList.Color);
                    // A selection goes to OnColorChanged, which stores it in _todoList and saves;
                    // SelectedValue shows the current color.
                    column.AddAttribute(3, "SelectedValueChanged", EventCallback.Factory.Create<Background>(this, OnColorChanged));
                    column.AddAttribute(4, "ChildContent", (RenderFragment)(select =>
                    {
                        // Each option gets its own outer sequence; AddSelectItem wraps its frames
                        // in a region so its inner numbers 0 to 3 do not clash between options.
                        AddSelectItem(select, 0, Background.White, "bg-white", "Background");
                        AddSelectItem(select, 1, Background.Primary, "bg-primary", "Background");
                        AddSelectItem(select, 2, Background.Secondary, "bg-secondary", "Background ");
                        AddSelectItem(select, 3, Background.Success, "bg-success", "Background ");
                        AddSelectItem(select, 4, Background.Danger, "bg-danger", "Background ");
                        AddSelectItem(select, 5, Background.Warning, "bg-warning", "Background ");
                        AddSelectItem(select, 6, Background.Info, "bg-info", "Background ");
                        AddSelectItem(select, 7, Background.Light, "bg-light", "Background ");
                        AddSelectItem(select, 8, Background.Dark, "bg-dark", "Background ");
                    }));
                    column.CloseComponent();
                }));
                row.CloseComponent();

                //text color picker
                row.OpenComponent<Column>(6);
                row.AddAttribute(7, "ColumnSize", ColumnSize.Is4);
                row.AddAttribute(8, "ChildContent", (RenderFragment)(column =>
                {
                    column.OpenComponent<SelectEdit<TextColor>>(0);
                    column.AddAttribute(1, "Class", TextColorClass);
                    column.AddAttribute(2, "SelectedValue", _todoList.TextColor);
                    column.AddAttribute(3, "SelectedValueChanged", EventCallback.Factory.Create<TextColor>(this, OnTextColorChanged));
                    column.AddAttribute(4, "ChildContent", (RenderFragment)(select =>
                    {
                        AddSelectItem(select, 0, TextColor.White, "text-white", "Text");
                        AddSelectItem(select, 1, TextColor.Primary, "text-primary", "Text");
                        AddSelectItem(select, 2, TextColor.Secondary, "text-secondary", "Text ");
                        AddSelectItem(select, 3, TextColor.Success, "text-success", "Text ");
                        AddSelectItem(select, 4, TextColor.Danger, "text-danger", "Text ");
                        AddSelectItem(select, 5, TextColor.Warning, "text-warning", "Text ");
                        AddSelectItem(select, 6, TextColor.Info, "text-info", "Text ");
                        AddSelectItem(select, 7, TextColor.Light, "text-light", "Text ");
                        AddSelectItem(select, 8, TextColor.Dark, "text-dark", "Text ");
                    }));
                    column.CloseComponent();
                }));
                row.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Adds one option of a typed select, tagged with a CSS class that previews its color.
        /// OpenRegion gives the inner frames a separate sequence space, which lets the helper be
        /// called many times from the same parent with different outer sequence numbers.
        /// </summary>
        private static void AddSelectItem<TValue>(RenderTreeBuilder builder, int sequence, TValue value, string cssClass, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<SelectItem<TValue>>(0);
            builder.AddAttribute(1, "Value", value);
            builder.AddAttribute(2, "Class", cssClass);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(item => item.AddContent(0, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// The header holds the title editor; the body switches on the note type.
        /// </summary>
        private void BuildCard(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CardHeader>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(header =>
            {
                header.OpenComponent<TextEdit>(0);
                header.AddAttribute(1, "Class", TextAndBgColorClass);
                header.AddAttribute(2, "Placeholder", "Title");
                header.AddAttribute(3, "Text", _todoList.Name);
                // Text, TextChanged and TextExpression together do what @bind does in markup: the
                // value goes in, changes are written back to _todoList.Name, and the expression
                // tells the component which field it edits.
                header.AddAttribute(4, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) => { _todoList.Name = value; }));
                header.AddAttribute(5, "TextExpression", (Expression<Func<string>>)(() => _todoList.Name));
                header.CloseComponent();
            }));
            builder.CloseComponent();

            builder.OpenComponent<CardBody>(2);
            builder.AddAttribute(3, "ChildContent", (RenderFragment)(body =>
            {
                // Only NoteType.check shows the checklist; any other type shows the free-text
                // note.
                if (_todoList.NoteType == NoteType.check)
                {
                    BuildCheckList(body);
                }
                else
                {
                    BuildNote(body);
                }
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Renders one row per item in current order, then an input row for new items.
        /// </summary>
        private void BuildCheckList(RenderTreeBuilder builder)
        {
            builder.OpenComponent<ListGroup>(0);
            builder.AddAttribute(1, "Class", "list-group list-group-flush");
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(list =>
            {
                foreach (var todo in _todoList.TodoItems)
                {
                    list.OpenComponent<ListGroupItem>(0);
                    list.AddAttribute(1, "Class", "bg-transparent");
                    list.AddAttribute(2, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<Addons>(0);
                        item.AddAttribute(1, "ChildContent", (RenderFragment)(addons =>
                        {
                            addons.OpenComponent<Addon>(0);
                            addons.AddAttribute(1, "AddonType", AddonType.Start);
                            addons.AddAttribute(2, "ChildContent", (RenderFragment)(addon =>
                            {
                                addon.OpenComponent<CheckEdit>(0);
                                addon.AddAttribute(1, "Padding", Padding.IsAuto);
                                addon.AddAttribute(2, "IsInline", true);
                                addon.AddAttribute(3, "CheckedChanged", EventCallback.Factory.Create<bool>(this, () => CheckChanged(todo)));
                                addon.AddAttribute(4, "Checked", todo.Completed);
                                addon.CloseComponent();
                            }));
                            addons.CloseComponent();

                            addons.OpenComponent<Addon>(3);
                            addons.AddAttribute(4, "AddonType", AddonType.Body);
                            addons.AddAttribute(5, "ChildContent", (RenderFragment)(addon =>
                            {
                                addon.OpenComponent<TextEdit>(0);
                                addon.AddAttribute(1, "Class", TextAndBgColorClass);
                                addon.AddAttribute(2, "Text", todo.Title);
                                addon.AddAttribute(3, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) => { todo.Title = value; }));
                                addon.AddAttribute(4, "TextExpression", (Expression<Func<string>>)(() => todo.Title));
                                addon.CloseComponent();
                            }));
                            addons.CloseComponent();
                        }));
                        item.CloseComponent();
                    }));
                    list.CloseComponent();
                }
            }));
            builder.CloseComponent();

            //input row for new items
            builder.OpenComponent<Addons>(3);
            // Sequence 3 follows the ListGroup's 0 to 2 in this same builder.
            builder.AddAttribute(4, "Padding", Padding.Is2.FromTop);
            builder.AddAttribute(5, "ChildContent", (RenderFragment)(addons =>
            {
                addons.OpenComponent<Addon>(0);
                addons.AddAttribute(1, "AddonType", AddonType.Body);
                addons.AddAttribute(2, "ChildContent", (RenderFragment)(addon =>
                {
                    addon.OpenComponent<TextEdit>(0);
                    addon.AddAttribute(1, "Placeholder", "List item");
                    addon.AddAttribute(2, "Class", TextAndBgColorClass);
                    // Enter in this box adds the item through KeyUp, just as the plus button does
                    // through AddTodo.
                    addon.AddAttribute(3, "onkeyup", EventCallback.Factory.Create<KeyboardEventArgs>(this, KeyUp));
                    addon.AddAttribute(4, "Text", newTodo);
                    addon.AddAttribute(5, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) => { newTodo = value; }));
                    addon.AddAttribute(6, "TextExpression", (Expression<Func<string>>)(() => newTodo));
                    addon.CloseComponent();
                }));
                addons.CloseComponent();

                addons.OpenComponent<Addon>(3);
                addons.AddAttribute(4, "AddonType", AddonType.End);
                addons.AddAttribute(5, "ChildContent", (RenderFragment)(addon =>
                {
                    addon.OpenComponent<Button>(0);
                    addon.AddAttribute(1, "IsBlock", false);
                    addon.AddAttribute(2, "Color", Color.Primary);
                    addon.AddAttribute(3, "Clicked", EventCallback.Factory.Create(this, AddTodo));
                    addon.AddAttribute(4, "ChildContent", (RenderFragment)(button =>
                        button.AddMarkupContent(0, "<i class=\"fas fa-plus\"></i>")));
                    addon.CloseComponent();
                }));
                addons.CloseComponent();
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Free-text mode: a five-row memo bound to _todoList.Note the same way the title is bound.
        /// </summary>
        private void BuildNote(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.OpenComponent<MemoEdit>(1);
            builder.AddAttribute(2, "Placeholder", "Note");
            builder.AddAttribute(3, "Class", TextAndBgColorClass);
            builder.AddAttribute(4, "Rows", 5);
            builder.AddAttribute(5, "Text", _todoList.Note);
            builder.AddAttribute(6, "TextChanged", EventCallback.Factory.Create<string>(this, (string value) => { _todoList.Note = value; }));
            builder.AddAttribute(7, "TextExpression", (Expression<Func<string>>)(() => _todoList.Note));
            builder.CloseComponent();
            builder.CloseElement();
        }

        public void SortList()
        {
            _todoList.TodoItems = _todoList.TodoItems.OrderBy(t => t.Completed).ToList();
        }

        private void AddTodo()
        {
            // Empty or whitespace input is ignored and the text box is left as it is.
            if (!string.IsNullOrWhiteSpace(newTodo))
            {
                _todoList.TodoItems.Add(new TodoItem { Title = newTodo });
                newTodo = string.Empty;
                // The save is started without awaiting; the handler returns and the page
                // re-renders with the new row and a cleared box while the write runs.
                _ = UpdateLocalStorage();
            }
        }

        /// <summary>
        /// Awaits the save so the whole collection is written before leaving for the root page; the
        /// navigation stays in the app rather than reloading it.
        /// </summary>
        public async Task Return()
        {
            await UpdateLocalStorage();
            NavigationManager.NavigateTo("/", false);
        }

        /// <summary>
        /// Writes the entire MyLists collection, not only the open list, replacing what is stored
        /// under MyListsKey.
        /// </summary>
        public async Task UpdateLocalStorage()
        {
            await LocalStore.SetItemAsync(MyListsKey, MyLists);
        }

        protected override async Task OnInitializedAsync()
        {
            //check the localstorage for our data
            var hasSavedLists = await LocalStore.ContainKeyAsync(MyListsKey);
            // With no saved data the page still opens, showing the placeholder list.
            if (hasSavedLists)
            {
                MyLists = await LocalStore.GetItemAsync<List<TodoList>>(MyListsKey);
            }
            else //if no data found, start a new list
            {
                MyLists = new List<TodoList>();
            }
            if (sId != null)
            {
                // int.Parse needs sId to be a plain integer string; other text throws here.
                Id = int.Parse(sId);
            }
            if (MyLists.Any())
            {
                // If no list has this Id, FirstOrDefault gives null and the placeholder is kept.
                _todoList = MyLists.Where(l => l.Id == Id).FirstOrDefault() ?? _todoList;
            }
            // The classes are computed after _todoList is chosen so they match the loaded colors.
            ColorClass = Utils.ColorToClass(_todoList.Color);
            TextColorClass = Utils.ColorToClass(_todoList.TextColor);
            TextAndBgColorClass = "bg-transparent border-0 " + TextColorClass;
        }

        /// <summary>
        /// Only Enter adds an item; other keys do nothing here, their text reaching newTodo through
        /// TextChanged.
        /// </summary>
        public void KeyUp(KeyboardEventArgs eventArgs)
        {
            if (eventArgs.Key == "Enter")
            {
                AddTodo();
            }
        }

        /// <summary>
        /// Updates the stored background, the picker's class and storage; the card takes the new
        /// color on re-render because it reads _todoList.Color.
        /// </summary>
        private void OnColorChanged(Background selectedColor)
        {
            _todoList.Color = selectedColor;
            ColorClass = Utils.ColorToClass(selectedColor);
            _ = UpdateLocalStorage();
        }

        /// <summary>
        /// Also rebuilds TextAndBgColorClass, since every card input uses it; a new text class X
        /// gives "bg-transparent border-0 X".
        /// </summary>
        private void OnTextColorChanged(TextColor selectedColor)
        {
            _todoList.TextColor = selectedColor;
            TextColorClass = Utils.ColorToClass(selectedColor);
            TextAndBgColorClass = "bg-transparent border-0 " + TextColorClass;
            _ = UpdateLocalStorage();
        }

        /// <summary>
        /// Flips the flag itself rather than reading the checkbox value, then re-sorts so a newly
        /// checked item drops below the unchecked ones. Nothing is saved here; the change is
        /// written on the next UpdateLocalStorage call.
        /// </summary>
        private void CheckChanged(TodoItem item)
        {
            if (item.Completed)
            {
                item.Completed = false;
            }
            else
            {
                item.Completed = true;
            }
            SortList();
        }
    }
}
