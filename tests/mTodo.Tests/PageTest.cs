/*
 * Base class of the page tests: a bUnit context whose services hold the app's Blazored
 * local-storage service, running over an in-memory BrowserStorage that acts as the JS runtime.
 * Helpers seed and read the saved lists under the MyLists key, build notes and checklists, and
 * retry assertions on saves that finish later.
 */
using AngleSharp.Dom;
using Blazored.LocalStorage;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.JSInterop;
using mTodo.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading;

namespace mTodo.Tests
{
    // The pages with the app's own local-storage service, over the browser's storage.
    public abstract class PageTest : BunitContext
    {
        protected readonly BrowserStorage Storage = new BrowserStorage();

        protected PageTest()
        {
            Services.AddBlazoredLocalStorage();
            // Added after bUnit's own JS interop, so resolving a single IJSRuntime gives this
            // in-memory store.
            Services.AddSingleton<IJSRuntime>(Storage);
        }

        protected NavigationManager Navigation => Services.GetRequiredService<NavigationManager>();

        protected void Save(params TodoList[] lists)
        {
            Storage.Items["MyLists"] = JsonSerializer.Serialize(lists.ToList());
        }

        protected List<TodoList> Saved()
        {
            // Throws KeyNotFoundException if nothing has been saved under MyLists yet.
            return JsonSerializer.Deserialize<List<TodoList>>(Storage.Items["MyLists"]);
        }

        protected static TodoList Note(int id, string name, string note = "", int day = 1)
        {
            // Day sets the day of the month of a fixed creation date, which the sort tests order
            // by; Checklist leaves DateCreated at its default.
            return new TodoList { Id = id, Name = name, Note = note, TodoItems = new List<TodoItem>(), DateCreated = new DateTime(2026, 1, day) };
        }

        protected static TodoList Checklist(int id, string name, params TodoItem[] items)
        {
            return new TodoList { Id = id, Name = name, NoteType = NoteType.check, TodoItems = items.ToList() };
        }

        protected static IElement Button<TComponent>(IRenderedComponent<TComponent> cut, string text) where TComponent : IComponent
        {
            // Takes the first button whose text contains the given text, so an icon or extra words
            // in the label still match.
            return cut.FindAll("button").First(b => b.TextContent.Contains(text));
        }

        // The pages save without waiting: retry the assertion for up to a second.
        protected static void Eventually(Action assertion)
        {
            // The first 100 failures are caught, each followed by a 10 ms sleep; the 101st failure
            // is not caught, so its exception fails the test.
            for (var tries = 0; ; tries++)
            {
                try
                {
                    assertion();
                    return;
                }
                catch (Exception) when (tries < 100)
                {
                    Thread.Sleep(10);
                }
            }
        }
    }
}
