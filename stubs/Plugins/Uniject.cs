// Stand-in for the Uniject library that ships with the Unibill plug-in (not to be had here): the
// interface that the game's UnityLevelLoadListener implements.
using System;

namespace Uniject
{
	public interface ILevelLoadListener
	{
		void registerListener(Action action);
	}
}
