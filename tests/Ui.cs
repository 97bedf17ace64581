using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Drives the programs' windows in the tests: pumps the message loop, answers message boxes and
/// reaches the forms' private fields and methods.
/// </summary>
static class Ui
{
    private const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

    /// <summary>The value of a field of the owner's type or of one of its base types (private, public or static).</summary>
    public static T Get<T>(object owner, string field)
    {
        for (Type type = owner.GetType(); type != null; type = type.BaseType)
        {
            FieldInfo info = type.GetField(field, Any | BindingFlags.DeclaredOnly);
            if (info != null) return (T)info.GetValue(owner);
        }
        throw new MissingFieldException(owner.GetType().FullName, field);
    }

    /// <summary>
    /// Calls a method of the owner's type or of one of its base types (private, public or static) and
    /// returns its result; where the name is overloaded, the one the arguments fit is taken.
    /// </summary>
    public static object Call(object owner, string method, params object[] args)
    {
        for (Type type = owner.GetType(); type != null; type = type.BaseType)
        {
            MethodInfo[] fitting = type.GetMethods(Any | BindingFlags.DeclaredOnly)
                .Where(m => m.Name == method && Fits(m.GetParameters(), args)).ToArray();
            if (fitting.Length > 1)
            {
                // Several overloads take these arguments: the one whose parameters are their very types.
                fitting = fitting.Where(m => m.GetParameters().Select(p => p.ParameterType)
                    .SequenceEqual(args.Select(a => a == null ? typeof(object) : a.GetType()))).ToArray();
                if (fitting.Length != 1) throw new AmbiguousMatchException(type.FullName + "." + method);
            }
            if (fitting.Length == 1) return fitting[0].Invoke(owner, args);
        }
        throw new MissingMethodException(owner.GetType().FullName, method);
    }

    private static bool Fits(ParameterInfo[] parameters, object[] args)
    {
        if (parameters.Length != args.Length) return false;
        for (int i = 0; i < args.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            if (args[i] == null ? type.IsValueType && Nullable.GetUnderlyingType(type) == null : !type.IsInstanceOfType(args[i])) return false;
        }
        return true;
    }

    public static void Pump(int ms)
    {
        DateTime end = DateTime.Now.AddMilliseconds(ms);
        while (DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
    }

    public static bool PumpUntil(Func<bool> done)
    {
        DateTime end = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return done();
    }

    // A message box blocks under Mono: answer the next one from a timer of its own modal loop.
    public static void AnswerNextMessageBox(DialogResult answer)
    {
        System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += delegate
        {
            Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
            if (box != null)
            {
                timer.Stop();
                box.DialogResult = answer;
            }
        };
        timer.Start();
    }

    // Exit from the console's orb menu, confirmed.
    public static void Exit(RecordRepository console)
    {
        AnswerNextMessageBox(DialogResult.OK);
        console.Close();
        PumpUntil(() => console.IsDisposed);
    }

    // LetterStore's database parts 1-4 (user, port, host, password): this machine's MariaDB.
    public static void UseThisMachine()
    {
        AppConstants.DbSettings.userName = "tester";
        AppConstants.DbSettings.port = "3306";
        AppConstants.DbSettings.host = "127.0.0.1";
        AppConstants.DbSettings.password = "tester";
    }
}

/// <summary>
/// Answers the windows a test reaches, from a timer that keeps running inside their modal loops:
/// every message box gets the next queued answer (OK when none is queued) and its text is kept; a
/// visible form of a type given a handler is handed to it, once each time it is shown (a dialog shown
/// again, as the picker reuses its editor dialog, is handled again).
/// </summary>
sealed class Modals : IDisposable
{
    public readonly List<string> Messages = new List<string>();
    public readonly Queue<DialogResult> Answers = new Queue<DialogResult>();
    public readonly Dictionary<Type, Action<Form>> Handlers = new Dictionary<Type, Action<Form>>();
    private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
    private readonly HashSet<Form> handled = new HashSet<Form>();

    public Modals()
    {
        timer.Tick += delegate
        {
            handled.RemoveWhere(f => !f.Visible);
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
            {
                Action<Form> handler;
                if (form.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(Convert.ToString(Ui.Get<object>(form, "msgbox_text")));
                    form.DialogResult = Answers.Count > 0 ? Answers.Dequeue() : DialogResult.OK;
                    return;
                }
                if (form.Visible && !handled.Contains(form) && Handlers.TryGetValue(form.GetType(), out handler))
                {
                    handled.Add(form);
                    // Run after this tick, so a message box the handler reaches is answered too.
                    form.BeginInvoke((MethodInvoker)(() => handler(form)));
                    return;
                }
            }
        };
        timer.Start();
    }

    public void Dispose()
    {
        timer.Dispose();
    }
}

/// <summary>
/// Clicks a ribbon button the way a user's click arrives: mouse down and up sent to its control
/// through Mono's window procedure, which hands an exception thrown in a click handler to
/// Application.ThreadException. The program sets no handler of its own, so Mono would print it and
/// call Application.Exit (its closing question then shows); the test's handler takes that place.
/// </summary>
static class RibbonClicks
{
    public static Exception Click(Form owner, string buttonField)
    {
        BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;
        object ribbonButton = owner.GetType().GetField(buttonField, flags).GetValue(owner);
        Control button = (Control)typeof(RibbonButton).GetField("button", flags).GetValue(ribbonButton);
        Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
        MethodInfo send = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI")
            .GetMethod("SendMessage", flags, null, new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null);
        IntPtr point = (IntPtr)((button.Height / 2 << 16) | (button.Width / 2));
        Exception caught = null;
        ThreadExceptionEventHandler handler = (sender, e) => caught = e.Exception;
        Application.ThreadException += handler;
        try
        {
            send.Invoke(null, new object[] { button.Handle, Enum.ToObject(msg, 0x201), (IntPtr)1, point });
            send.Invoke(null, new object[] { button.Handle, Enum.ToObject(msg, 0x202), IntPtr.Zero, point });
            Application.DoEvents();
        }
        finally
        {
            Application.ThreadException -= handler;
        }
        return caught;
    }
}
