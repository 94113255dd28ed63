/*
 * Lets a test drive WinForms from its own thread: Until pumps messages until a condition holds,
 * All and AllNodes walk hierarchies depth first for Find, and Modal and OnNextDialog script modal
 * dialogs. OnNextDialog must be called before the action that opens the dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;

/// <summary>Drives forms from a test: pumps messages, finds controls, runs a modal dialog's script.</summary>
internal static class Ui
{
    /// <summary>A fresh copy of the shipped meter images for the meter stand-in.</summary>
    public static string CopyMeters()
    {
        // A unique folder per call keeps tests from sharing copied images.
        string folder = Path.Combine(Path.GetTempPath(), "meters-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        foreach (string image in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "meters")))
            File.Copy(image, Path.Combine(folder, Path.GetFileName(image)));
        MeterLink.Link.ImageFolder = folder;
        return folder;
    }

    public static void Until(Func<bool> done, int seconds = 20)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!done())
        {
            // On timeout, the message lists the visible label texts of all open forms.
            if (watch.Elapsed.TotalSeconds > seconds)
                throw new TimeoutException("The form did not get there in time; it shows: " + string.Join(" | ", Application.OpenForms.Cast<Form>().SelectMany(All).OfType<Label>().Where(l => l.Visible).Select(l => l.Text)));
            // DoEvents runs queued messages, timers and BeginInvoke callbacks, which a UI
            // condition needs in order to change.
            Application.DoEvents();
            System.Threading.Thread.Sleep(10);
        }
    }

    public static IEnumerable<Control> All(Control root)
    {
        foreach (Control child in root.Controls)
        {
            yield return child;
            // Pre-order, so Find returns the first match with parents before their descendants.
            foreach (Control grandChild in All(child)) yield return grandChild;
        }
    }

    public static IEnumerable<TreeNode> AllNodes(TreeNodeCollection nodes)
    {
        foreach (TreeNode node in nodes)
        {
            yield return node;
            foreach (TreeNode child in AllNodes(node.Nodes)) yield return child;
        }
    }

    public static T Find<T>(Control root, string name = null) where T : Control
    {
        return All(root).OfType<T>().FirstOrDefault(c => name == null || c.Name == name);
    }

    /// <summary>Shows the dialog modally and runs the script once it is up; the script must end it.</summary>
    public static DialogResult Modal(Form form, Action script, IWin32Window owner = null)
    {
        Exception failure = null;
        form.Shown += delegate
        {
            // BeginInvoke defers the script until Shown returns, so it runs inside ShowDialog's
            // loop; the script must close the dialog.
            form.BeginInvoke(new Action(delegate
            {
                // A failure sets Abort, which closes the dialog so ShowDialog returns and the
                // error is rethrown.
                try { script(); }
                catch (Exception e) { failure = e; form.DialogResult = DialogResult.Abort; }
            }));
        };
        DialogResult result = owner == null ? form.ShowDialog() : form.ShowDialog(owner);
        if (failure != null) throw new Exception("Script failed", failure);
        return result;
    }

    /// <summary>Answers the next modal dialog that opens with the action.</summary>
    public static void OnNextDialog<T>(Action<T> answer) where T : Form
    {
        List<Form> before = Application.OpenForms.Cast<Form>().ToList();
        Timer timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            // Forms open at call time are skipped; the last visible new form of type T, the active
            // form included, is answered.
            T dialog = Application.OpenForms.OfType<T>().Concat(new[] { Form.ActiveForm as T }).LastOrDefault(f => f != null && f.Visible && !before.Contains(f));
            if (dialog == null) return;
            // Disposing stops the timer, so the answer runs once.
            timer.Dispose();
            answer(dialog);
        };
        timer.Start();
    }
}
