/*
 * Declares Scan, a BaseClass subclass whose only member is a parameterless constructor that calls
 * the base constructor and adds no work.
 */
using System;

namespace com.galnotia.sw.core.system.io
{
    public class Scan : BaseClass
    {
        #region Constructors

        public Scan() :base()
        {
            try
            {
                
            }
            catch (Exception)
            {
                System.Diagnostics.Debugger.Break();
            }
            finally
            {

            }
        }

        #endregion
    }
}
