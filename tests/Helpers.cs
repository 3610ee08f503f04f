/*
 * Shared test helpers: a fresh repository file per call, a one-off scalar query, reflection into
 * non-public fields and methods of forms, and Answering, which replies to modal dialogs from a
 * WinForms timer. The timer's ticks run inside the dialog's own message loop, so the action can
 * block in ShowDialog while the dialog is answered. Parallel test runs are off for the assembly
 * because the tests share Registry.CurrentUser, Settings.Default and Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Mono.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Helpers
{
    /// <summary>
    /// A new repository file made from stubs/schema.sql and stubs/sample.sql.
    /// </summary>
    public static string NewRepository()
    {
        var root = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "stubs", "schema.sql")))
        {
            // Trimming the trailing slash makes GetDirectoryName return the parent rather than the
            // same folder.
            root = Path.GetDirectoryName(root.TrimEnd('/'));
        }

        var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eap");
        using (var connection = new SqliteConnection("Data Source=" + file))
        {
            connection.Open();
            var script = File.ReadAllText(Path.Combine(root, "stubs", "schema.sql")) + File.ReadAllText(Path.Combine(root, "stubs", "sample.sql"));
            new SqliteCommand(script, connection).ExecuteNonQuery();
        }

        return file;
    }

    public static string Scalar(string file, string sql)
    {
        using (var connection = new SqliteConnection("Data Source=" + file))
        {
            connection.Open();
            // ExecuteScalar reads the first column of the first row; Convert.ToString turns no row
            // (null) or DBNull into "".
            return Convert.ToString(new SqliteCommand(sql, connection).ExecuteScalar());
        }
    }

    public static T Get<T>(object owner, string field)
    {
        return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
    }

    public static object Call(object owner, string method, params object[] arguments)
    {
        // These flags also find protected methods inherited from Control, such as OnClick and
        // OnKeyDown.
        return owner.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, arguments);
    }

    /// <summary>
    /// An answer to a file dialog: types the file name and accepts.
    /// </summary>
    public static Action<Form> ChooseFile(string file)
    {
        return form =>
        {
            foreach (Control control in form.Controls)
            {
                var box = control as ComboBox;
                if (box != null && box.DropDownStyle == ComboBoxStyle.DropDown)
                {
                    box.Text = file;
                }
            }

            ((Button)form.AcceptButton).PerformClick();
        };
    }

    /// <summary>
    /// Answers the modal dialogs that open while the action runs, in order, with a DialogResult or an Action&lt;Form&gt;, and returns the texts they showed.
    /// </summary>
    public static List<string> Answering(Action action, params object[] answers)
    {
        var shown = new List<string>();
        // Forms already open before the action are never answered.
        var known = new HashSet<Form>();
        foreach (Form form in Application.OpenForms)
        {
            known.Add(form);
        }

        var timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms)
            {
                if (!form.Modal || known.Contains(form))
                {
                    continue;
                }

                known.Add(form);
                var text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                shown.Add(text != null ? (string)text.GetValue(form) : form.Text);
                // Answers are used in order, and dialogs beyond them get Cancel: with answers
                // {Cancel, OK}, the first dialog gets Cancel, the second OK and a third Cancel.
                var answer = shown.Count <= answers.Length ? answers[shown.Count - 1] : DialogResult.Cancel;
                var act = answer as Action<Form>;
                if (act != null)
                {
                    act(form);
                }
                else
                {
                    form.DialogResult = (DialogResult)answer;
                }

                // Only one dialog is answered per tick.
                break;
            }
        };
        timer.Start();
        try
        {
            action();
        }
        finally
        {
            // Disposing stops the timer even when the action throws.
            timer.Dispose();
        }

        return shown;
    }
}
