/*
 * Builds the app's root component by hand: a Router over this assembly's routable components,
 * which renders the matched page through RouteView, or a fixed message when no route matches.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace mTodo
{
    // Routes to the pages; each draws its own heading and container, so there is no layout.
    public class App : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Router>(0);
            builder.AddAttribute(1, "AppAssembly", typeof(App).Assembly);
            // Found is a RenderFragment<RouteData>, a function from the matched route to a
            // fragment, so the route data reaches RouteView at render time; each fragment numbers
            // its own sequence from 0.
            builder.AddAttribute(2, "Found", (RenderFragment<RouteData>)(routeData => found =>
            {
                found.OpenComponent<RouteView>(0);
                found.AddAttribute(1, "RouteData", routeData);
                found.CloseComponent();
            }));
            builder.AddAttribute(3, "NotFound", (RenderFragment)(notFound =>
            {
                notFound.AddMarkupContent(0, "<p>Sorry, there's nothing at this address.</p>");
            }));
            builder.CloseComponent();
        }
    }
}
