/*
 * Thin facade that forwards scan and LCD-write requests to static CPublic methods.
 */
using static LibMyType.MyType;

using System.Collections.Generic;

namespace LibScanner
{
    public class ScannerEx : ScannerBase
    {
        public JsonScanProfile MyJsonScanProfile = new JsonScanProfile();

        /// <summary>
        /// The profile is passed by ref, so CPublic.MyScan can replace the caller's profile object.
        /// </summary>
        public List<string> Scan(ref JsonScanProfile m_JsonScanProfile)
        {
            //至該掃瞄器掃瞄
            return CPublic.MyScan(ref m_JsonScanProfile);
        }

        public bool WriteLCD(JsonLCDInfo m_JsonLCDInfo)
        {
            return CPublic.MyLCD(m_JsonLCDInfo);
        }
    }
}
