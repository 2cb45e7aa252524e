/*
 * Unity component that survives scene changes and calls one registered action after each scene
 * load; registering again replaces the earlier action.
 */
using System;
using Uniject;
using UnityEngine;

namespace Uniject.Impl
{
	public class UnityLevelLoadListener : MonoBehaviour, ILevelLoadListener
	{
		private Action listener;

		public void registerListener(Action action)
		{
			this.listener = action;
		}

		private void Start()
		{
			UnityEngine.Object.DontDestroyOnLoad(this.gameObject);
		}

		private void OnLevelWasLoaded(int level)
		{
			if (this.listener != null)
			{
				this.listener();
			}
		}
	}
}
