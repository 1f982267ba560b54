using System;
using System.Threading;

namespace CPC
{
    /// <summary>
    /// The program's services to its parts; Owner runs work on the user interface thread.
    /// </summary>
    public class CpcApi
    {
        public static readonly CpcApi Owner = new CpcApi();

        /// <summary>The UI thread's context, set by the program at start.</summary>
        public SynchronizationContext UIContext;

        /// <summary>Posts the action to the UI thread, never running it inside the call.</summary>
        public void Threads_AlwaysAsyncUIRun(Action a)
        {
            (UIContext ?? new SynchronizationContext()).Post(_ => a(), null);
        }
    }

    /// <summary>
    /// The translations of the user interface's texts; with none loaded, a text stands as written.
    /// </summary>
    public class Loc
    {
        public static readonly Loc g = new Loc();
        public string GetString(string text)
        {
            return text;
        }
    }
}
