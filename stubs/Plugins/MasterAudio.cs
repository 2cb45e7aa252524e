// Stand-in for the Master Audio plug-in (DarkTonic.MasterAudio), which can't be had here. The game's
// scripts only name its namespace in using lines; this empty type lets them resolve.
namespace DarkTonic.MasterAudio
{
	public class MasterAudio { }
}
