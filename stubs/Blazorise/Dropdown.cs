// Stand-in for the Blazorise component library, which is not served here: a dropdown with no
// JavaScript. A click on its toggle opens the menu and another closes it, as does a click on an item.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise
{
    public class Dropdown : BaseComponent
    {
        internal bool IsOpen { get; private set; }

        protected override string ClassNames => Classes("btn-group", IsOpen ? "show" : null);

        protected override void BuildElement(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<Dropdown>>(3);
            builder.AddAttribute(4, "Value", this);
            builder.AddAttribute(5, "ChildContent", ChildContent);
            builder.CloseComponent();
        }

        /// <summary>
        /// A click outside leaves the menu open in this stub, unlike Blazorise, which closes an
        /// open dropdown on an outside click; only this flip, from the toggle or an item, changes
        /// IsOpen.
        /// </summary>
        internal void Toggle()
        {
            IsOpen = !IsOpen;
        }
    }

    public class DropdownToggle : BaseComponent
    {
        [CascadingParameter]
        public Dropdown Dropdown { get; set; }

        [Parameter]
        public bool IsSplit { get; set; }

        protected override string Tag => "button";

        protected override string ClassNames => Classes("btn dropdown-toggle", IsSplit ? "dropdown-toggle-split" : null);

        protected override void BuildElement(RenderTreeBuilder builder)
        {
            builder.AddAttribute(3, "type", "button");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create(Dropdown, Dropdown.Toggle));
            builder.AddContent(5, ChildContent);
        }
    }

    public class DropdownMenu : BaseComponent
    {
        [CascadingParameter]
        public Dropdown Dropdown { get; set; }

        protected override string ClassNames => Classes("dropdown-menu", Dropdown.IsOpen ? "show" : null);
    }

    public class DropdownItem : BaseComponent
    {
        [CascadingParameter]
        public Dropdown Dropdown { get; set; }

        protected override string ClassNames => "dropdown-item";

        protected override void BuildElement(RenderTreeBuilder builder)
        {
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create(Dropdown, Dropdown.Toggle));
            builder.AddContent(4, ChildContent);
        }
    }
}
