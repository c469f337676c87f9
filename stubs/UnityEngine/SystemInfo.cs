// Stand-in for Unity's SystemInfo: the device type the host sets (Desktop by default).
namespace UnityEngine
{
	public static class SystemInfo
	{
		public static DeviceType deviceType = DeviceType.Desktop;
	}
}
