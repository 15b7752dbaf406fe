using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microreader_Demo_Software;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the reader stand-in as stubs/start does: socat runs it behind a pseudo-terminal linked
/// as /dev/ttyUSB<n>. Dispose stops it, and socat removes the link.
/// </summary>
sealed class StandIn : IDisposable
{
    public static readonly string Stubs = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "stubs"));
    readonly Process socat;
    public readonly string Port;

    public StandIn(params string[] field) : this("mono " + Path.Combine(Stubs, "Reader", "bin", "Debug", "net48", "Reader.exe") + " " + string.Join(" ", field), false) { }

    // A device that answers the load probe (6 bytes) and then plays a shell script, for replies
    // the stand-in does not give.
    public static StandIn Script(string script)
    {
        string file = Path.GetTempFileName();
        File.WriteAllText(file, "head -c 6 >/dev/null; printf '\\001\\004\\000\\000\\001\\000\\005'; " + script + "; sleep 20\n");
        return new StandIn(file, true);
    }

    StandIn(string command, bool script)
    {
        int n = 0;
        while (File.Exists("/dev/ttyUSB" + n)) n++;
        Port = "/dev/ttyUSB" + n;
        socat = Process.Start(new ProcessStartInfo("socat", "PTY,link=" + Port + ",raw,echo=0 \"EXEC:" + (script ? "sh " : "") + command + "\"") { UseShellExecute = false });
        for (int i = 0; i < 100 && !File.Exists(Port); i++) Thread.Sleep(50);
        Thread.Sleep(300);
    }

    public void Dispose()
    {
        Process.Start("kill", socat.Id.ToString()).WaitForExit();
        socat.WaitForExit(5000);
        if (File.Exists(Port)) File.Delete(Port);
    }
}

/// <summary>
/// Form1 as Program makes it, shown, with reflection to reach its controls and handlers.
/// </summary>
sealed class App : IDisposable
{
    public readonly Form1 Form = new Form1();
    public string Messages = "";

    public App()
    {
        Form.Show();
        Application.DoEvents();
    }

    public T Get<T>(string name) { return (T)typeof(Form1).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form); }

    public object Call(string name, params object[] args)
    {
        return typeof(Form1).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Form, args);
    }

    // Presses a button through its own handler; message boxes it opens are closed and kept.
    public void Click(string button)
    {
        System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
        closer.Tick += (s, e) =>
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f != Form).ToList())
            {
                Messages += box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(box) + "\n";
                box.Close();
            }
        };
        closer.Start();
        Get<Button>(button).PerformClick();
        closer.Stop();
        Application.DoEvents();
    }

    public void Tab(int index)
    {
        Get<TabControl>("tabControl1").SelectedIndex = index;
        Application.DoEvents();
    }

    public DataGridViewRow Row(string grid, int row) { return Get<DataGridView>(grid).Rows[row]; }

    // The hex of a grid row's cells, from first up to last.
    public string Cells(string grid, int row, int first, int last)
    {
        return string.Concat(Enumerable.Range(first, last - first + 1).Select(i => Row(grid, row).Cells[i].Value));
    }

    // Types a key into the grid's current cell, as its edit control hands it to Control_KeyPress.
    public void Edit(string grid, int row, int column, string value)
    {
        DataGridView view = Get<DataGridView>(grid);
        view.CurrentCell = view.Rows[row].Cells[column];
        Call("Control_KeyPress", view, new KeyPressEventArgs(value[0]));
        view.Rows[row].Cells[column].Value = value;
    }

    public void Dispose()
    {
        Form.Close();
        Form.Dispose();
    }
}
