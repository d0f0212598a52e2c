/*
 * Single shared instance whose Unpack always returns null, so callers never get a decoded message
 * from it.
 */
namespace Eldeto.Common
{
    /// <summary>
    /// 用Lua脚本拆包的消息(18,250); 本项目没有Lua脚本, 拆不出时返回null
    /// </summary>
    public class LuaMsgManager
    {
        public static readonly LuaMsgManager Singleton = new LuaMsgManager();

        private LuaMsgManager() { }

        public object Unpack(byte[] data, int length, int offset)
        {
            return null;
        }
    }
}
