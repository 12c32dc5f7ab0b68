/*
 * Base for struct-data commands run locally, whose check always passes, whose failure handling
 * returns false, and whose success handling does nothing.
 */
using System;

namespace Launcher.Framework
{
    public abstract class LocalCommand<TData> : Command<TData>, ILocalCommand<TData> where TData : struct
    {
        /// <summary>
        /// Reports the non-generic ILocalCommand interface rather than the generic one this class
        /// implements.
        /// </summary>
        public override Type CommandType => typeof (ILocalCommand);

        protected override bool HandleCheck()
        {
            return true;
        }

        protected override bool HandleFail(uint code, string message)
        {
            return false;
        }

        protected override void HandleSuccess() { }
    }
}
