/*
 * Shows a decimal value as a label that the user changes by dragging the mouse sideways, or by
 * double-clicking to type a new number into a hidden text box. Both routes clamp the result to the
 * minimum and maximum, then go through onValueChanged, which raises ValueChanged and then redraws
 * and recenters the label. The control keeps the label centered and grows itself when the label no
 * longer fits.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Client
{
	/// <summary>
	/// Description of NumericEditor.
	/// </summary>
	public class NumericEditor : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Digit characters in order of value. A typed key is allowed only when it appears here and
		/// its position is below the integer value of ns.
		/// </summary>
		private const string numbers = "0123456789ABCDEF";
		private const int WM_MOUSEMOVE = 512;
		
		#region Designer Members
		
		private System.ComponentModel.IContainer components;
		
		#region Disposer
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		private System.Windows.Forms.Label outLabel;
		private System.Windows.Forms.TextBox inText;
		#endregion
		
		#region InitializeComponent
		private void InitializeComponent() {
			this.outLabel = new System.Windows.Forms.Label();
			this.inText = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// outLabel
			// 
			this.outLabel.AutoSize = true;
			this.outLabel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.outLabel.Location = new System.Drawing.Point(4, 0);
			this.outLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.outLabel.Name = "outLabel";
			this.outLabel.Size = new System.Drawing.Size(18, 20);
			this.outLabel.TabIndex = 0;
			this.outLabel.Text = "0";
			this.outLabel.Paint += new System.Windows.Forms.PaintEventHandler(this.outLabel_Paint);
			this.outLabel.MouseMove += new System.Windows.Forms.MouseEventHandler(this.outLabel_MouseMove);
			this.outLabel.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.outLabel_MouseDoubleClick);
			this.outLabel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.outLabel_MouseDown);
			this.outLabel.MouseUp += new System.Windows.Forms.MouseEventHandler(this.outLabel_MouseUp);
			// 
			// inText
			// 
			this.inText.Location = new System.Drawing.Point(36, 23);
			this.inText.Name = "inText";
			this.inText.Size = new System.Drawing.Size(42, 26);
			this.inText.TabIndex = 1;
			this.inText.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.inText.Visible = false;
			this.inText.WordWrap = false;
			this.inText.Leave += new System.EventHandler(this.inText_Leave);
			this.inText.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.inText_KeyPress);
			// 
			// NumericEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.inText);
			this.Controls.Add(this.outLabel);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
			this.Name = "NumericEditor";
			this.Size = new System.Drawing.Size(166, 60);
			this.Load += new System.EventHandler(this.NumericEditor_Load);
			this.Resize += new System.EventHandler(this.NumericEditor_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
		
		#region Private methods
		/// <summary>
		/// This method makes any control centered in his parent vertically and horizontally.
		/// </summary>
		private void centralizeControl(System.Windows.Forms.Control c, System.Windows.Forms.Control parent) {
			// Only one dimension is grown per call: if the label is too wide, the height check is
			// skipped until a later call. The position is then centered on the outer size, so a
			// width of 166 with a label of 18 gives Left 74.
			if (c.Width + parent.Padding.Left + parent.Padding.Right > parent.ClientSize.Width)	{
				parent.Width = c.Width + parent.Padding.Left + parent.Padding.Right;
			} else if (c.Height + parent.Padding.Top + parent.Padding.Bottom > parent.ClientSize.Height) {
				parent.Height = c.Height + parent.Padding.Top + parent.Padding.Bottom;
			}
			c.Left = (parent.Width - c.Width) / 2;
			c.Top = (parent.Height - c.Height) / 2;
		}
		
		private string getOutString() {
			return val.ToString();
		}
		
		private void setOutString(string inString) {
			inText.Visible = false;
			decimal d;
			// Text that does not parse leaves the value unchanged and raises no event, and the
			// label shows the value again; parsed input is clamped to the range before it is stored.
			if (decimal.TryParse(inText.Text, out d)) {
				if (d > max) d = max;
				if (d < min) d = min;
				val = d;
				onValueChanged(val);
			} else {
				update();
			}
		}
		
		private void update() {
			outLabel.Text = getOutString();
			centralizeControl(outLabel, this);
		}
		#endregion
		public NumericEditor()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			inText.MaxLength = 10;
		}
		
		#region Private member variables
		private bool mdown;
		private int mx;
		private int my;
		/// <summary>
		/// Sign of the last horizontal drag step: -1, 0 or 1. It is overwritten on every move while
		/// the button is held.
		/// </summary>
		private int mdirection = 1;
		private decimal val = 0;
		private decimal max = 999999999;
		private decimal min = 0;
		private NumericSystem ns = NumericSystem.Decimal;
		private int increment = 1;
		private int delta = 1;
		private bool underline = true;
		#endregion
		
		#region Event handling methods
		private void NumericEditor_Resize(object sender, System.EventArgs e)
		{
			centralizeControl(outLabel, this);
		}
		
		private void NumericEditor_Load(object sender, System.EventArgs e)
		{
			centralizeControl(outLabel, this);
		}
		#endregion
		private void outLabel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (underline) {
				using (Pen p = new Pen(this.ForeColor)) {
					p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
					// Draws a dotted line in the control's fore color along the label's bottom
					// pixel row.
					e.Graphics.DrawLine(p, 0, outLabel.ClientSize.Height - 1, outLabel.ClientSize.Width, outLabel.ClientSize.Height - 1);
				}
			}
		}
		
		private void outLabel_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The text box covers the whole control and starts with the current text fully
			// selected. The label is blanked so only the box shows until setOutString hides it and
			// a later update refills the label.
			inText.Dock = System.Windows.Forms.DockStyle.Fill;
			inText.Text = outLabel.Text;
			inText.MaxLength = 10;
			inText.SelectAll();
			inText.Visible = true;
			inText.Focus();
			outLabel.Text = "";
		}
		
		private void inText_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Upper-casing makes a and A equal. The second test compares the lower-case index with
			// ns, so an ns value of 10 would admit only 0 through 9. Accepted digits are stored
			// upper-case.
			if (numbers.Contains(e.KeyChar.ToString().ToUpper()) &&
			    numbers.ToLower().IndexOf(char.ToLower(e.KeyChar)) < (int)ns) {
				e.KeyChar = e.KeyChar.ToString().ToUpper()[0];
				return;
			}
			// Enter commits the typed text the same way that losing focus does.
			if (e.KeyChar == '\r') {
				setOutString(inText.Text);
				inText.Visible = false;
				return;
			}
			
			// Backspace, '.', 'm' and 'n' are let through unchanged. Every other key is marked
			// handled, so the text box drops it.
			if (e.KeyChar == (char)Keys.Back) return;
			
			if (e.KeyChar == '.') {
				
				return;
			}
			
			if (e.KeyChar == 'm') {
				
				return;
			}
			
			if (e.KeyChar == 'n') {
				
				return;
			}
			
			e.Handled = true;
			return;
		}
		
		private void inText_Leave(object sender, System.EventArgs e)
		{
			setOutString(inText.Text);
		}
		
		private void outLabel_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (e.Button == System.Windows.Forms.MouseButtons.Left) {
				mdown = true;
				this.mx = e.Location.X;
				this.my = e.Location.Y;
				this.Cursor = Cursors.SizeWE;
			}
		}
		
		private void outLabel_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			mdown = false;
			this.Cursor = Cursors.Hand;
		}
		
		private void outLabel_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (mdown) {
				int X, Y;
				X = e.Location.X;
				Y = e.Location.Y;
				// Only horizontal movement counts. A move of at least delta pixels changes the
				// value by one increment whatever its length, and the reference point moves to the
				// pointer. With delta 1 and increment 1, a jump from X 10 to 13 adds 1, not 3.
				// Shorter moves keep the old reference, so they add up.
				int delta_X = X - this.mx;
				this.mdirection = Math.Sign(delta_X);
				if (Math.Abs(delta_X) >= this.delta) {
					this.val += this.mdirection * this.increment;
					this.mx = X;
					this.my = Y;
				}
				if (this.val > this.max) {	//Check if val has overflown
					this.val = this.max;
				}
				if (this.val < this.min) {
					this.val = this.min;
				}
				// Raised on every move while the button is held, even when the value did not
				// change.
				onValueChanged(this.val);
			}
		}

		#region Member variable accessor methods
		[Description("Display underline"), DefaultValue(true)]
		public bool Underline {
			get {
				return this.underline;
			}
			set {
				this.underline = value;
				// Invalidating the child controls too makes the label repaint with or without its
				// underline.
				this.Invalidate(true);
			}
		}
		
		[Description("Increment of every mouse step"),DefaultValue(1)]
		public int Increment {
			get {
				return this.increment;
			}
			set {
				this.increment = value;
			}
		}
		
		[Description("Delta size of mouse step"),DefaultValue(1)]
		public int Delta {
			get {
				return this.delta;
			}
			set {
				this.delta = value;
			}
		}
		
		[Description("Value in decimal"),DefaultValue(0)]
		public decimal Value {
			get {
				return this.val;
			}
			set {
				// The value is stored as given; only the drag and typed routes clamp it.
				this.val = value;
				onValueChanged(this.val);
			}
		}
		
		[Description("Maximum value"),DefaultValue(999999999)]
		public decimal Maximum {
			get {
				return this.max;
			}
			set {
				this.max = value;
			}
		}
		
		[Description("Minimum value"),DefaultValue(0)]
		public decimal Minimum {
			get {
				return this.min;
			}
			set {
				this.min = value;
			}
		}
		#endregion

		#region ValueChanged
		/// <summary>
		/// This method will raised when value changed.
		/// </summary>
		[Browsable(true), Description("Value changed")]
		public event ValueChangedEventHandler ValueChanged;
		private void onValueChanged(decimal value) {
			if (this.ValueChanged != null) {
				// Subscribers get the event before the label text and position are refreshed.
				ValueChanged(this, new ValueChangedEventArgs(value));
			}
			update();
		}
		#endregion
		
		#region Overrided methods
		public override string ToString()
		{
			// Returns the stored value as decimal text, the same text the label shows when it is
			// not being edited.
			return this.getOutString();
		}
		#endregion
	}
}
