/*
 * Drives a NumericEditor hosted on a shown form, raising mouse, key and focus events on its inner
 * label and text box through reflection rather than real input. xUnit builds a fresh instance,
 * form and editor for each test and disposes it afterwards. The raised field holds the last value
 * ValueChanged carried, or null if it never fired.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using Client;
using Xunit;

namespace Tests
{
    public class NumericEditorTests : IDisposable
    {
        private readonly Form form = new Form();
        private readonly NumericEditor editor = new NumericEditor();
        private decimal? raised;

        public NumericEditorTests()
        {
            form.Controls.Add(editor);
            editor.ValueChanged += (s, e) => raised = e.Value;
            // Showing the form creates the controls, so the text box's Visible can become true.
            form.Show();
        }

        public void Dispose() { form.Dispose(); }

        private Label Label { get { return (Label)editor.Controls["outLabel"]; } }
        private TextBox Box { get { return (TextBox)editor.Controls["inText"]; } }

        // Raises a control's event the way Windows Forms does, through its protected On... method.
        private static void Raise(Control c, string name, EventArgs e)
        {
            // The method is chosen by the exact event-args type, such as OnMouseDown for
            // MouseEventArgs, and invoking it raises the event the editor handles.
            typeof(Control).GetMethod("On" + name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(c, new object[] { e });
        }

        private void Mouse(string name, int x, MouseButtons button = MouseButtons.Left)
        {
            Raise(Label, name, new MouseEventArgs(button, 1, x, 5, 0));
        }

        private bool Key(char c)
        {
            var e = new KeyPressEventArgs(c);
            Raise(Box, "KeyPress", e);
            // True means the editor let the character through.
            return !e.Handled;
        }

        [Fact]
        public void SettingValueShowsItAndRaisesValueChanged()
        {
            // Setting Value in code also raises ValueChanged.
            editor.Value = 42;
            Assert.Equal("42", Label.Text);
            Assert.Equal(42m, raised);
        }

        [Fact]
        public void DraggingStepsByIncrementWithinRange()
        {
            editor.Minimum = 0; editor.Maximum = 5; editor.Increment = 2; editor.Delta = 5;
            editor.Value = 1;
            Mouse("MouseDown", 10);
            // A move 3 pixels from the press does nothing; each later move changes the value by
            // one Increment, whatever its length: 16 gives 3, 40 gives 5 at the Maximum, and
            // moving back to 30 gives 3.
            Mouse("MouseMove", 13);
            Assert.Equal(1m, editor.Value);
            Mouse("MouseMove", 16);
            Assert.Equal(3m, editor.Value);
            Mouse("MouseMove", 40);
            Assert.Equal(5m, editor.Value);
            Assert.Equal(5m, raised);
            Mouse("MouseMove", 30);
            Assert.Equal(3m, editor.Value);
            Assert.Equal("3", Label.Text);
            // After MouseUp, further moves leave the value alone.
            Mouse("MouseUp", 30);
            Mouse("MouseMove", 0);
            Assert.Equal(3m, editor.Value);
        }

        [Fact]
        public void OnlyTheLeftButtonDrags()
        {
            // A right-button press starts no drag, so the value keeps its default of 0 and
            // ValueChanged never fires.
            Mouse("MouseDown", 10, MouseButtons.Right);
            Mouse("MouseMove", 20);
            Assert.Equal(0m, editor.Value);
            Assert.Null(raised);
        }

        [Fact]
        public void TypedValueIsStoredClampedOnEnterOrLeave()
        {
            editor.Maximum = 100;
            editor.Value = 7;
            // A double-click opens the text box showing the current value.
            Raise(Label, "MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            Assert.True(Box.Visible);
            Assert.Equal("7", Box.Text);
            // Digits are let through and letters refused; the Text assignments below bypass this
            // filter.
            Assert.True(Key('5'));
            Assert.False(Key('x'));
            Assert.False(Key('A'));
            Box.Text = "55";
            // Enter stores the typed value, raises ValueChanged and hides the box.
            Assert.True(Key('\r'));
            Assert.Equal(55m, editor.Value);
            Assert.Equal(55m, raised);
            Assert.False(Box.Visible);
            Box.Text = "500";
            // Leaving the box also stores its value, clamped to Maximum, so 500 becomes 100.
            Raise(Box, "Leave", EventArgs.Empty);
            Assert.Equal(100m, editor.Value);
            // Cleared so the last checks can tell that no event follows.
            raised = null;
            Raise(Label, "MouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 5, 5, 0));
            Box.Text = "5x";
            // Text that does not parse is dropped, leaving the value, the label and raised
            // untouched.
            Raise(Box, "Leave", EventArgs.Empty);
            Assert.Equal(100m, editor.Value);
            Assert.Null(raised);
            Assert.Equal("100", Label.Text);
        }
    }
}
