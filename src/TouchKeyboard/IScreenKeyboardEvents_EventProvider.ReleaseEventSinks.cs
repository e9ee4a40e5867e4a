/*
 * Tears down the provider's event connection. Under a lock on the provider, it unadvises each sink
 * helper's cookie and releases the connection point. It then clears both fields, so any later call
 * returns at the null check.
 */
namespace TouchKeyboard
{
    internal sealed partial class IScreenKeyboardEvents_EventProvider
    {
        private void ReleaseEventSinks()
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    return;
                }

                // Exceptions from Unadvise or ReleaseComObject are caught and dropped, so the
                // fields below are still nulled.
                try
                {
                    foreach (global::TouchKeyboard.IScreenKeyboardEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                    }

                    global::System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                }
                catch (global::System.Exception)
                {
                }

                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
