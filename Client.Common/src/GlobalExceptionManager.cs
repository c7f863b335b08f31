/*
 * Shows a modal error dialog for an exception, passing the application name and the support
 * person's name to frmGlobalException.
 */
using System;
using System.Windows.Forms;

namespace Client.Common
{
    static class GlobalExceptionManager
    {
        /// <summary>
        /// 显示系统的错误提示
        /// </summary>
        /// <param name="globalException">异常信息</param>
        /// <param name="applicationName">应用程序名称</param>
        /// <param name="developerName">应用程序技术支持人的姓名</param>
        public static void ShowGlobalExceptionInfo(Exception globalException, string applicationName, string developerName)
        {
            //友好错误提示界面
            frmGlobalException frmException = new frmGlobalException(globalException, applicationName, developerName);
            frmException.ShowDialog();
            // A form shown with ShowDialog is not disposed when it closes, so it is released here
            // after the dialog returns.
            frmException.Dispose();
        }
    }
}
