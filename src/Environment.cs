/*
 * Builds paths in the application's base directory; Path.Combine returns FileName unchanged when
 * it is already rooted.
 */
using System;

namespace com.galnotia.sw.core.system
{
    public static class Environment
    {
        #region Public Methods

        #region Application Path

        public static String AppPath(String FileName)
        {
            return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, FileName);
        }

        #endregion

        #endregion
    }
}
