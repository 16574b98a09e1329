/*
 * Disposable class whose only state is a disposed flag. Dispose sets the flag once and calls
 * GC.SuppressFinalize. The class declares no finalizer and holds no handle, so disposing releases
 * nothing.
 */
using System;

namespace TalvoDor.PdfStructure.Security
{
    public class SecurityHierarchyInterface : IDisposable
    {
        #region IDisposable の実装
        private bool _disposed;
        protected virtual void Dispose(bool disposing)
        {
            // 終了処理
            if (this._disposed)
                return;
            this._disposed = true;
        }
        #endregion

        #region IDisponsable のラッパー
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion IDisponsable のラッパー

        #region コンストラクタ
        public SecurityHierarchyInterface()
        {
            this._disposed = false;
        }
        #endregion

    }
}
