using System.Windows.Forms;

namespace SinKey.Tests;

/// <summary>
/// One long-lived STA thread with a message loop, where every test that touches WinForms runs its
/// forms, controllers and dialogs, as the program runs them on its one UI thread. Mono's
/// WindowsFormsSynchronizationContext posts every continuation to the thread that first used it,
/// so a second UI thread would wait for a loop that never runs.
/// </summary>
public static class UiThread
{
    private static readonly SynchronizationContext Context;

    static UiThread()
    {
        SynchronizationContext? context = null;
        using var ready = new ManualResetEventSlim();
        var thread = new Thread(() =>
        {
            context = new WindowsFormsSynchronizationContext();
            SynchronizationContext.SetSynchronizationContext(context);
            ready.Set();
            Application.Run();
        }) { IsBackground = true };
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        ready.Wait();
        Context = context!;
    }

    public static T Run<T>(Func<T> body)
    {
        T result = default!;
        Exception? error = null;
        Context.Send(_ =>
        {
            try { result = body(); }
            catch (Exception ex) { error = ex; }
        }, null);
        if (error != null) throw new AggregateException(error);
        return result;
    }

    public static void Run(Action body) => Run(() => { body(); return 0; });
}
