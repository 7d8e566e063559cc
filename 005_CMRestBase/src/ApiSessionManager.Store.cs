using Csla.WORMapper;
using ValviVik.PrireZa.Data;
using ValviVik.PrireZa.Util;

namespace CMRestBase
{
    public partial class ApiSessionManager
    {
        /// <summary>
        /// Writes the session (after its crib or site changed) back into its stored image, so a
        /// reload after a restart finds it as it is now. A session without an image stays in
        /// memory only.
        /// </summary>
        public void SaveSession(CMApiSession session)
        {
            if (session == null || session.BinaryImageNo <= 0)
            {
                return;
            }
            lock (_sessionLock)
            {
                BinaryImage img = WORMapperBusinessBase<BinaryImage>.Get(session.BinaryImageNo);
                if (img == null)
                {
                    StaticLogger<APILogger>.LogInfo("Session image {0} of device {1} is gone", session.BinaryImageNo, session.DeviceId);
                    return;
                }
                BinaryImageHelper<BinaryImage>.SerializeBinary(img, session);
                img.Save();
            }
        }
    }
}
