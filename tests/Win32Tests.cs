using System.IO;
using Core.Mes.Common;
using Xunit;

namespace Core.Mes.Tests
{
    // INIFile through the kernel32 stand-in (stubs/win32, bin/libkernel32.so)
    public class Win32Tests
    {
        [Fact]
        public void IniFileWritesReadsAndDeletes()
        {
            string path = Path.Combine(Path.GetTempPath(), "win32test-" + System.Guid.NewGuid() + ".ini");
            INIFile ini = new INIFile(path);
            ini.WriteValue("Server", "Url", "tcp://127.0.0.1:8085/MesServer");
            ini.WriteValue("Server", "Port", "8085");
            ini.WriteValue("Client", "Name", "a");
            ini.WriteValue("Server", "Port", "9000");
            Assert.Equal("tcp://127.0.0.1:8085/MesServer", ini.ReadValue("Server", "Url"));
            Assert.Equal("9000", ini.ReadValue("server", "PORT"));
            Assert.Equal("", ini.ReadValue("Server", "Missing"));
            Assert.Equal("", ini.ReadValue("Missing", "Url"));

            ini.WriteValue("Server", "Url", null);
            Assert.Equal("", ini.ReadValue("Server", "Url"));
            Assert.Equal("9000", ini.ReadValue("Server", "Port"));
            ini.WriteValue("Server", null, null);
            Assert.Equal("", ini.ReadValue("Server", "Port"));
            Assert.Equal("a", ini.ReadValue("Client", "Name"));
            Assert.Equal("[Client]\r\nName=a\r\n", File.ReadAllText(path));
            File.Delete(path);
        }
    }
}
