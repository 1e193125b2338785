// Stand-in for the Blazorise component library, which is not served here: the button and the
// form inputs, each raising its events for real.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Globalization;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace Blazorise
{
    // Clicked fires, and so does an onclick given among its other attributes.
    public class Button : BaseComponent
    {
        [Parameter]
        public Color Color { get; set; }

        [Parameter]
        public bool IsBlock { get; set; }

        [Parameter]
        public EventCallback Clicked { get; set; }

        protected override string Tag => "button";

        protected override string ClassNames => Classes("btn", ColorClass("btn-", Color), IsBlock ? "btn-block" : null);

        protected override void BuildElement(RenderTreeBuilder builder)
        {
            builder.AddAttribute(3, "type", "button");
            builder.AddAttribute(4, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
            builder.AddContent(5, ChildContent);
        }

        private async Task OnClick(MouseEventArgs e)
        {
            if (Attributes != null && Attributes.TryGetValue("onclick", out var onclick))
            {
                await ((EventCallback<MouseEventArgs>)onclick).InvokeAsync(e);
            }
            await Clicked.InvokeAsync();
        }
    }

    // TextChanged is raised on every input.
    public class TextEdit : BaseComponent
    {
        [Parameter]
        public string Text { get; set; }

        [Parameter]
        public EventCallback<string> TextChanged { get; set; }

        /// <summary>
        /// This stub takes the expression but ignores it, unlike Blazorise, where it ties the field
        /// to a surrounding Validation; CheckedExpression below is ignored in the same way.
        /// </summary>
        [Parameter]
        public Expression<Func<string>> TextExpression { get; set; }

        [Parameter]
        public string Placeholder { get; set; }

        protected override string Tag => "input";

        protected override string ClassNames => "form-control";

        protected override void BuildElement(RenderTreeBuilder builder)
        {
            builder.AddAttribute(3, "placeholder", Placeholder);
            builder.AddAttribute(4, "value", Text);
            builder.AddAttribute(5, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, e => TextChanged.InvokeAsync((string)e.Value)));
        }
    }

    public class MemoEdit : TextEdit
    {
        [Parameter]
        public int? Rows { get; set; }

        protected override string Tag => "textarea";

        protected override void BuildElement(RenderTreeBuilder builder)
        {
            base.BuildElement(builder);
            builder.AddAttribute(6, "rows", Rows);
        }
    }

    // A checkbox with its ChildContent as the label.
    public class CheckEdit : BaseComponent
    {
        [Parameter]
        public bool Checked { get; set; }

        [Parameter]
        public EventCallback<bool> CheckedChanged { get; set; }

        [Parameter]
        public Expression<Func<bool>> CheckedExpression { get; set; }

        [Parameter]
        public bool IsInline { get; set; }

        [Parameter]
        public Padding Padding { get; set; }

        [Parameter]
        public string Style { get; set; }

        protected override string ClassNames => Classes("form-check", IsInline ? "form-check-inline" : null, Padding);

        protected override void BuildElement(RenderTreeBuilder builder)
        {
            builder.AddAttribute(3, "style", Style);
            builder.OpenElement(4, "label");
            builder.AddAttribute(5, "class", "form-check-label");
            builder.OpenElement(6, "input");
            builder.AddAttribute(7, "type", "checkbox");
            builder.AddAttribute(8, "class", "form-check-input");
            builder.AddAttribute(9, "checked", Checked);
            builder.AddAttribute(10, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => CheckedChanged.InvokeAsync((bool)e.Value)));
            // A tick re-sorts the items and reuses the boxes in place: the renderer takes the
            // browser's new state, so a reused box is redrawn with its own item's tick.
            builder.SetUpdatesAttributeName("checked");
            builder.CloseElement();
            builder.AddContent(11, ChildContent);
            builder.CloseElement();
        }
    }

    // SelectedValueChanged is raised with the chosen SelectItem's Value.
    public class SelectEdit<TValue> : BaseComponent
    {
        [Parameter]
        public TValue SelectedValue { get; set; }

        [Parameter]
        public EventCallback<TValue> SelectedValueChanged { get; set; }

        protected override string Tag => "select";

        protected override string ClassNames => "form-control";

        protected override void BuildElement(RenderTreeBuilder builder)
        {
            builder.AddAttribute(3, "value", SelectedValue?.ToString());
            builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
            builder.AddContent(5, ChildContent);
        }

        private Task OnChange(ChangeEventArgs e)
        {
            BindConverter.TryConvertTo<TValue>(e.Value, CultureInfo.InvariantCulture, out var value);
            return SelectedValueChanged.InvokeAsync(value);
        }
    }

    public class SelectItem<TValue> : BaseComponent
    {
        [Parameter]
        public TValue Value { get; set; }

        protected override string Tag => "option";

        protected override string ClassNames => null;

        protected override void BuildElement(RenderTreeBuilder builder)
        {
            builder.AddAttribute(3, "value", Value?.ToString());
            builder.AddContent(4, ChildContent);
        }
    }
}
