using System;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Drives the programs' windows in the tests: pumps the message loop and answers message boxes.
/// </summary>
static class Ui
{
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
}
