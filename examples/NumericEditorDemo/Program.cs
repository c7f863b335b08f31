using System;
using System.Drawing;
using System.Windows.Forms;
using Client;

namespace NumericEditorDemo
{
    /// <summary>
    /// Drag the number left or right, or double-click it and type a value; the label beside it
    /// shows the value that ValueChanged hands on.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Form form = new Form();
            form.Text = "NumericEditor";
            form.ClientSize = new Size(360, 80);
            NumericEditor editor = new NumericEditor();
            editor.Location = new Point(10, 10);
            editor.Minimum = -50;
            editor.Maximum = 50;
            editor.Increment = 5;
            editor.Delta = 10;
            Label shown = new Label();
            shown.Location = new Point(240, 30);
            shown.AutoSize = true;
            shown.Text = "Value: 0";
            editor.ValueChanged += delegate(object sender, ValueChangedEventArgs e) { shown.Text = "Value: " + e.Value; };
            form.Controls.Add(editor);
            form.Controls.Add(shown);
            Application.Run(form);
        }
    }
}
