using UnityEngine;

namespace Play
{
	/// <summary>The prefabs the game loads with Resources.Load or takes from the scene's references.</summary>
	public static partial class Prefabs
	{
		static bool _registered;

		/// <summary>Builds the prefabs once and registers those that Resources.Load reaches.</summary>
		public static void Register()
		{
			if (_registered) return;
			_registered = true;
			RegisterOcean();
			RegisterTown();
		}

		static partial void RegisterOcean();
		static partial void RegisterTown();
	}
}
