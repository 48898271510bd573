using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// [AddComponentMenu("EscapeSystem/BgObj/BgObjManager")]
	/// 背景（部屋）とアップの管理
	/// The rooms and close-ups are the StageBackground objects under this one, grouped by
	/// BgObjGroup (its Tag is the level tag). Only one of them shows at a time: the newest open
	/// close-up, or the room when none is open. Call Init before anything else.
	/// </summary>
	[AddComponentMenu("EscapeSystem/BgObj/BgObjManager")]
	public class BgObjManager : MonoBehaviour
	{
		List<BgObjGroup> groups = new List<BgObjGroup>();
		List<StageBackground> backgrounds = new List<StageBackground>();
		// Open close-ups, oldest first.
		List<StageBackground> bgups = new List<StageBackground>();
		StageBackground room;

		/// <summary>
		/// The room shown, as given to BgMove.
		/// </summary>
		public string GetBgTag { get; private set; }

		public bool IsBgUp
		{
			get { return bgups.Count > 0; }
		}

		/// <summary>
		/// true while room taps are blocked (InputEventTrigger skips them).
		/// </summary>
		public bool IsColl { get; set; }

		public void Init()
		{
			groups = GetComponentsInChildren<BgObjGroup>(true).ToList();
			backgrounds = GetComponentsInChildren<StageBackground>(true).ToList();
			groups.ForEach(group => group.Init());
			foreach (BgObjEvent bgobj in GetComponentsInChildren<BgObjEvent>(true))
			{
				bgobj.Init();
			}
			bgups.Clear();
			IsColl = false;
		}

		/// <summary>
		/// Shows the room bgtag of the level leveltag at once. Open close-ups stay open over it.
		/// </summary>
		public void BgMove(string leveltag, string bgtag)
		{
			GetBgTag = bgtag;
			BgObjGroup group = groups.FirstOrDefault(elm => elm.Tag == leveltag);
			// A level without a group of its own is looked up among all backgrounds.
			room = backgrounds.FirstOrDefault(elm => elm.Name == bgtag
				&& (group == null || elm.GetComponentsInParent<BgObjGroup>(true).Contains(group)));
			Refresh();
		}

		/// <summary>
		/// Opens the close-up bgtag over what shows now. false when there is none of that tag.
		/// </summary>
		public bool BgUp(string bgtag)
		{
			StageBackground bgup = backgrounds.FirstOrDefault(elm => elm.Name == bgtag);
			if (bgup == null)
			{
				return false;
			}
			bgups.Remove(bgup);
			bgups.Add(bgup);
			Refresh();
			return true;
		}

		/// <summary>
		/// Closes the newest close-up and gives its tag, or null when none is open.
		/// </summary>
		public string BgUpClose()
		{
			if (!IsBgUp)
			{
				return null;
			}
			StageBackground bgup = bgups[bgups.Count - 1];
			bgups.RemoveAt(bgups.Count - 1);
			Refresh();
			return bgup.Name;
		}

		/// <summary>
		/// Cleans every group set to auto clean.
		/// </summary>
		public void Clean()
		{
			groups.Where(group => group != null && group.IsAutoClean).ToList().ForEach(group => group.Clean());
		}

		void Refresh()
		{
			StageBackground top = IsBgUp ? bgups[bgups.Count - 1] : room;
			backgrounds.ForEach(elm =>
			{
				if (elm != null)
				{
					elm.IsActive = elm == top;
				}
			});
		}
	}
}
