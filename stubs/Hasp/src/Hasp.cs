// Stand-in for the HASP licence key API (a device): it finds no key, so every login fails.
using System;

namespace Aladdin.HASP
{
    public enum HaspStatus
    {
        StatusOk = 0,
        HaspNotFound = 7,
    }

    public class HaspFeature
    {
        public int Id;
        private HaspFeature(int pId) { Id = pId; }
        public static HaspFeature Default { get { return new HaspFeature(0); } }
    }

    public enum HaspFileId
    {
        Main = 0xfff0,
    }

    public class HaspFile
    {
        public HaspStatus Read(byte[] buffer, int offset, int length)
        {
            // Read leaves the buffer untouched and reports that no key is found, whereas a real
            // key fills the buffer from its memory.
            return HaspStatus.HaspNotFound;
        }
    }

    public class Hasp : IDisposable
    {
        public Hasp(HaspFeature feature) { }

        public HaspStatus Login(string vendorCode, string scope)
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus Logout()
        {
            return HaspStatus.HaspNotFound;
        }

        public bool IsLoggedIn()
        {
            return false;
        }

        public HaspFile GetFile(HaspFileId fileId)
        {
            return new HaspFile();
        }

        public HaspStatus GetRtc(ref DateTime time)
        {
            return HaspStatus.HaspNotFound;
        }

        public HaspStatus GetSessionInfo(string format, ref string info)
        {
            return HaspStatus.HaspNotFound;
        }

        public void Dispose() { }
    }
}
