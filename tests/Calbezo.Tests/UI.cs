using System.Reflection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calbezo.Tests;

/// <summary>
/// Helpers to drive the programs' windows from a test: pumping the message loop, answering the
/// message boxes they open, and reaching their designer fields.
/// </summary>
public static class UI
{
    static UI()
    {
        // Settings and stores of the tests stay in a folder of their own.
        var home = Path.Combine(Path.GetTempPath(), "calbezo-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(home);
        Environment.CurrentDirectory = home;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
        Home = home;
        _watchdog = new System.Threading.Timer(_ => _closeUnexpectedDialogs(), null, 1000, 1000);
    }

    /// <summary>
    /// Runs before any test builds a window, so that none reads or writes the user's settings.
    /// </summary>
    [System.Runtime.CompilerServices.ModuleInitializer]
    internal static void Start() => _ = Home;

    private static readonly System.Threading.Timer _watchdog;
    private static readonly HashSet<Form> _seen = new();
    private static readonly List<string> _unexpected = new();
    private static bool _answering;

    /// <summary>
    /// Closes a dialog still open a second after it showed while no Answer waited for one, so it
    /// fails its test instead of hanging the run. A window that closes itself sooner, as a QR code
    /// does, is let be.
    /// </summary>
    private static void _closeUnexpectedDialogs()
    {
        try
        {
            foreach (var form in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible).ToArray())
                if (!_answering && !_seen.Add(form))
                    form.BeginInvoke(new Action(() => _refuse(form)));
        }
        catch (InvalidOperationException)
        {
        }
    }

    private static void _refuse(Form box)
    {
        if (box.IsDisposed || !box.Visible)
            return;
        _unexpected.Add(box.Text + ": " + _text(box));
        box.Close();
    }

    /// <summary>
    /// Fails a test during which a dialog opened that no Answer expected.
    /// </summary>
    public sealed class NoUnexpectedDialogAttribute : Xunit.Sdk.BeforeAfterTestAttribute
    {
        public override void After(MethodInfo methodUnderTest)
        {
            var unexpected = _unexpected.ToArray();
            _unexpected.Clear();
            Assert.Empty(unexpected);
        }
    }

    public static string Home { get; }

    public static void Pump(Func<bool> until, int milliseconds = 10000)
    {
        var end = DateTime.Now.AddMilliseconds(milliseconds);
        while (!until())
        {
            Assert.True(DateTime.Now < end, "timed out waiting for the window");
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    public static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)!.GetValue(owner)!;

    public static object? Call(object owner, string name, params object?[] arguments) =>
        owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static)!
            .Invoke(owner, arguments);

    /// <summary>
    /// Raises a protected On... event method of a control, as a user's action would.
    /// </summary>
    public static void Raise(Control control, string method, EventArgs e) =>
        control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, [e.GetType()], null)!
            .Invoke(control, [e]);

    /// <summary>
    /// Answers each message box or dialog the action opens with the next button text given, in
    /// order, and returns the texts of the boxes answered; one more is closed and fails the test.
    /// </summary>
    public static List<string> Answer(Action action, params string[] buttons)
    {
        var seen = new List<string>();
        var pending = new Queue<string>(buttons);
        var timer = new System.Windows.Forms.Timer { Interval = 50 };
        timer.Tick += (s, e) =>
        {
            var box = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Modal && x.Visible);
            if (box == null) return;
            if (pending.Count == 0)
            {
                _refuse(box);
                return;
            }
            var wanted = pending.Dequeue();
            seen.Add(box.Text + ": " + _text(box));
            var button = _all(box).OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == wanted)
                ?? throw new InvalidOperationException($"No '{wanted}' in {seen.Last()}");
            button.PerformClick();
        };
        timer.Start();
        var outer = _answering;
        _answering = true;
        try { action(); }
        finally { timer.Stop(); timer.Dispose(); _answering = outer; }
        Assert.Empty(pending);
        return seen;
    }

    private static string _text(Form box)
    {
        return box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) as string ?? "";
    }

    private static IEnumerable<Control> _all(Control control) =>
        control.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(_all(x)));
}
