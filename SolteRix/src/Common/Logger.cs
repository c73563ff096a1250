using System;
using System.Runtime.CompilerServices;
using System.Threading;
using Windows.UI.Core;
using Windows.UI.Popups;
using Windows.UI.Xaml;

namespace SolteRix.Common
{
    /// <summary>
    /// Logger class
    /// </summary>
    public sealed class Logger
    {
        // Only one MessageDialog may be open at a time, so each Write waits for the one before.
        private static readonly SemaphoreSlim _dialogLock = new(1, 1);

        #region Method

        /// <summary>
        /// 呼び出し元のメソッドとみなしているメソッドを表示する
        /// </summary>
        /// <param name="message">出力するメッセージ</param>
        /// <param name="memberName">呼び出し元メソッド</param>
        public async void Write(string message, [CallerMemberName] string memberName = "")
        {
            // MessageDialogを生成
            MessageDialog dialog = new MessageDialog(message, memberName);

            // MessageDialogを表示
            await _dialogLock.WaitAsync();
            try
            {
                await dialog.ShowAsync();
            }
            finally
            {
                _dialogLock.Release();
            }
        }
        #endregion
    }
}
