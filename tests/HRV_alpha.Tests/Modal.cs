using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Answers the message boxes and dialogs that a job shows: a WinForms timer, started before the
/// call, ticks inside the modal loop and closes each modal form opened since, with the answer.
/// Gives back the texts of the forms it closed, in order; look, if given, reads each such form
/// in the same tick, just before it is answered.
/// </summary>
public static class Modal
{
    public static List<string> Answer(DialogResult answer, Action action, Action<Form> look = null)
    {
        List<string> texts = new List<string>();
        List<Form> before = new List<Form>();
        foreach (Form f in Application.OpenForms) before.Add(f);
        Timer timer = new Timer();
        timer.Interval = 50;
        timer.Tick += delegate
        {
            List<Form> open = new List<Form>();
            foreach (Form f in Application.OpenForms) open.Add(f);
            foreach (Form f in open)
            {
                if (before.Contains(f) || !f.Modal || !f.Visible) continue;
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                texts.Add(text != null ? (string)text.GetValue(f) : f.Text);
                if (look != null) look(f);
                f.DialogResult = answer;
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            timer.Stop();
            timer.Dispose();
        }
        return texts;
    }
}
