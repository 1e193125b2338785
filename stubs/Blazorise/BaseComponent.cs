// Stand-in for the Blazorise component library, which is not served here: the base of its
// components, each drawing one Bootstrap 4 element with its classes, attributes and content.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Collections.Generic;
using System.Linq;

namespace Blazorise
{
    public abstract class BaseComponent : ComponentBase
    {
        [Parameter]
        public string Class { get; set; }

        [Parameter]
        public RenderFragment ChildContent { get; set; }

        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> Attributes { get; set; }

        protected virtual string Tag => "div";

        protected abstract string ClassNames { get; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, Tag);
            builder.AddMultipleAttributes(1, Attributes);
            builder.AddAttribute(2, "class", Classes(ClassNames, Class));
            BuildElement(builder);
            builder.CloseElement();
        }

        // Attributes of its own, from sequence 3 on, then its content.
        protected virtual void BuildElement(RenderTreeBuilder builder)
        {
            builder.AddContent(3, ChildContent);
        }

        protected static string Classes(params object[] names)
        {
            return string.Join(" ", names.Select(n => n?.ToString()).Where(n => !string.IsNullOrEmpty(n)));
        }

        // The Bootstrap class of a colour, such as bg-light for Background.Light; none for None.
        protected static string ColorClass(string prefix, object color)
        {
            return color.ToString() == "None" ? null : prefix + color.ToString().ToLowerInvariant();
        }
    }
}
