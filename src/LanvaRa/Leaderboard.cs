/*
 * Serializable leaderboard entry pairing a plain id with a platform-dependent id, whose Value GsId
 * returns.
 */
using System;
using UnityEngine;

namespace LanvaRa
{
	[Serializable]
	public class Leaderboard
	{
		[SerializeField]
		string _id;

		[SerializeField]
		PlatformDependentData _gsId;

		public Leaderboard ()
		{
		}

		public string Id {
			get{ return _id; }
		}

		public string GsId {
			get{ return _gsId.Value; }
		}
	}
}
