using Microsoft.JSInterop;
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace mTodo.Tests
{
    // The browser's localStorage, as Blazored.LocalStorage calls it over JS interop. As in the
    // browser, each call is carried out at once and its answer comes back later.
    public class BrowserStorage : IJSRuntime
    {
        public readonly ConcurrentDictionary<string, string> Items = new ConcurrentDictionary<string, string>();

        public async ValueTask<TValue> InvokeAsync<TValue>(string identifier, object[] args)
        {
            var key = (string)args[0];
            object result = identifier switch
            {
                "localStorage.getItem" => Items.TryGetValue(key, out var item) ? item : null,
                "localStorage.hasOwnProperty" => Items.ContainsKey(key),
                "localStorage.setItem" => Items[key] = (string)args[1],
                _ => throw new NotSupportedException(identifier),
            };
            // The store has already changed by this point; only the answer comes back later, so a
            // page that saves without awaiting still finds its data written.
            await Task.Yield();
            // A value of any other type, such as the string that setItem gives back to a void
            // call, becomes default. So does a missing key.
            return result is TValue value ? value : default;
        }

        public ValueTask<TValue> InvokeAsync<TValue>(string identifier, CancellationToken cancellationToken, object[] args)
        {
            // The token is ignored and the call always runs to its end.
            return InvokeAsync<TValue>(identifier, args);
        }
    }
}
