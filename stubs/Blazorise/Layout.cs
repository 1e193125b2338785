// Stand-in for the Blazorise component library, which is not served here: the components
// that wrap their content in a Bootstrap 4 element.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise
{
    public class Container : BaseComponent
    {
        [Parameter]
        public Padding Padding { get; set; }

        protected override string ClassNames => Classes("container", Padding);
    }

    public class Row : BaseComponent
    {
        [Parameter]
        public Padding Padding { get; set; }

        protected override string ClassNames => Classes("row", Padding);
    }

    public class Column : BaseComponent
    {
        [Parameter]
        public ColumnSize ColumnSize { get; set; }

        protected override string ClassNames => ColumnSize?.ToString() ?? "col";
    }

    public class Field : BaseComponent
    {
        protected override string ClassNames => "form-group";
    }

    public class Card : BaseComponent
    {
        [Parameter]
        public Background Background { get; set; }

        protected override string ClassNames => Classes("card", ColorClass("bg-", Background));
    }

    public class CardHeader : BaseComponent
    {
        protected override string ClassNames => "card-header";
    }

    public class CardBody : BaseComponent
    {
        protected override string ClassNames => "card-body";
    }

    public class CardText : BaseComponent
    {
        [Parameter]
        public TextColor Color { get; set; }

        protected override string Tag => "p";

        protected override string ClassNames => Classes("card-text", ColorClass("text-", Color));
    }

    public class ListGroup : BaseComponent
    {
        protected override string ClassNames => "list-group";
    }

    public class ListGroupItem : BaseComponent
    {
        protected override string ClassNames => "list-group-item";
    }

    public class Addons : BaseComponent
    {
        [Parameter]
        public Padding Padding { get; set; }

        protected override string ClassNames => Classes("input-group", Padding);
    }

    // Start and End wrap their content beside the input group's body; Body is the content itself.
    public class Addon : BaseComponent
    {
        [Parameter]
        public AddonType AddonType { get; set; }

        protected override string ClassNames => AddonType == AddonType.Start ? "input-group-prepend" : "input-group-append";

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (AddonType == AddonType.Body)
            {
                builder.AddContent(0, ChildContent);
            }
            else
            {
                base.BuildRenderTree(builder);
            }
        }
    }
}
