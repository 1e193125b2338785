using mTodo.Models;
using System;
using System.Collections.Generic;

namespace mTodo.Data
{
    public class AppContext
    {
        /// <summary>
        /// Starts as an empty list, so callers can add lists without null checks.
        /// </summary>
        public List<TodoList> MyLists = new List<TodoList>();
    }

}
