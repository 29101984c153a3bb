using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;

namespace SinKey.Tests;

/// <summary>
/// Runs test bodies that touch WinForms on one long-lived STA thread. Mono's
/// WindowsFormsSynchronizationContext posts every continuation to the thread that first used it,
/// so all forms, controllers and message loops of a test run must live on that one thread, as
/// they do in the program.
/// </summary>
public static class UiThread
{
    private static readonly BlockingCollection<Action> Work = new();

    static UiThread()
    {
        var thread = new Thread(() => { foreach (var action in Work.GetConsumingEnumerable()) action(); }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
    }

    public static void Run(Action body)
    {
        ExceptionDispatchInfo? error = null;
        using var done = new ManualResetEventSlim();
        Work.Add(() =>
        {
            try { body(); }
            catch (Exception ex) { error = ExceptionDispatchInfo.Capture(ex); }
            finally { done.Set(); }
        });
        done.Wait();
        error?.Throw();
    }
}
