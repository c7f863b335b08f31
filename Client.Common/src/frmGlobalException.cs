/*
 * Shows an error in a fixed-size dialog centred on the screen. The constructor lays out the
 * controls, then puts the application name in the title, the exception message in the top label,
 * the exception's full type name and stack trace in a read-only box that scrolls both ways, and
 * the contact name in the bottom label.
 */
using System;
using System.Windows.Forms;

namespace Client.Common
{
    /// <summary>
    /// 友好错误提示界面：显示应用程序名称、错误信息、错误详情和技术支持人的姓名
    /// </summary>
    internal class frmGlobalException : System.Windows.Forms.Form
    {
        #region Designer Members

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.TextBox txtDetail;
        private System.Windows.Forms.Label lblContact;
        /// <summary>
        /// This button is both AcceptButton and CancelButton and has DialogResult.OK, so Enter, Esc
        /// and a click all close the dialog with OK.
        /// </summary>
        private System.Windows.Forms.Button btnClose;
        #endregion

        #region InitializeComponent
        private void InitializeComponent()
        {
            this.lblMessage = new System.Windows.Forms.Label();
            this.txtDetail = new System.Windows.Forms.TextBox();
            this.lblContact = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.Location = new System.Drawing.Point(12, 9);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(460, 40);
            this.lblMessage.TabIndex = 0;
            // 
            // txtDetail
            // 
            this.txtDetail.Location = new System.Drawing.Point(12, 52);
            this.txtDetail.Multiline = true;
            this.txtDetail.Name = "txtDetail";
            this.txtDetail.ReadOnly = true;
            this.txtDetail.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtDetail.Size = new System.Drawing.Size(460, 160);
            this.txtDetail.TabIndex = 1;
            this.txtDetail.WordWrap = false;
            // 
            // lblContact
            // 
            this.lblContact.Location = new System.Drawing.Point(12, 222);
            this.lblContact.Name = "lblContact";
            this.lblContact.Size = new System.Drawing.Size(360, 24);
            this.lblContact.TabIndex = 2;
            // 
            // btnClose
            // 
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnClose.Location = new System.Drawing.Point(397, 218);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 28);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "关闭";
            // 
            // frmGlobalException
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(484, 258);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.txtDetail);
            this.Controls.Add(this.lblContact);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmGlobalException";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <param name="globalException">异常信息</param>
        /// <param name="applicationName">应用程序名称</param>
        /// <param name="developerName">应用程序技术支持人的姓名</param>
        public frmGlobalException(Exception globalException, string applicationName, string developerName)
        {
            // The controls exist only after this call, so the text must be set after it.
            InitializeComponent();
            this.Text = applicationName + " - 错误";
            // A null globalException throws NullReferenceException here.
            lblMessage.Text = "程序出现错误：" + globalException.Message;
            // StackTrace is null for an exception that was never thrown, and then only the type
            // name is shown.
            txtDetail.Text = globalException.GetType().FullName + Environment.NewLine + globalException.StackTrace;
            lblContact.Text = "如问题持续出现，请联系：" + developerName;
        }
    }
}
