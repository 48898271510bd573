using System.Collections.Generic;
using UnityEngine;

namespace EscapeSystem
{
	/// <summary>
	/// [AddComponentMenu("EscapeSystem/Item/ItemManager")]
	/// 所持アイテムの管理
	/// The selected item's name is true in Session and every other held item's is false; the
	/// stages read that to know which item is in hand.
	/// </summary>
	[AddComponentMenu("EscapeSystem/Item/ItemManager")]
	public class ItemManager : MonoBehaviour
	{
		class ItemData
		{
			public string spritename;
			public string itemname;
		}

		/// <summary>
		/// アイテム欄, left to right. Items beyond the last slot are held but not shown.
		/// </summary>
		[SerializeField]
		List<SpriteRenderer> slots;

		/// <summary>
		/// Icons, found by sprite name.
		/// </summary>
		[SerializeField]
		List<Sprite> icons;

		List<ItemData> items = new List<ItemData>();

		int selectindex = -1;

		UpScreenManager upscreen;

		public void Init(UpScreenManager _upscreen)
		{
			upscreen = _upscreen;
			items.Clear();
			selectindex = -1;
			Refresh();
		}

		public void ItemGet(string spritename, string itemname)
		{
			ItemGet(spritename, itemname, true);
		}

		/// <summary>
		/// issound is false for items given back without the player picking them up.
		/// </summary>
		public void ItemGet(string spritename, string itemname, bool issound)
		{
			items.Add(new ItemData { spritename = spritename, itemname = itemname });
			if (issound)
			{
				AudioController.Play("item_get");
			}
			Refresh();
		}

		public void ItemUsed(params string[] itemnames)
		{
			ItemData selected = selectindex >= 0 ? items[selectindex] : null;
			foreach (string itemname in itemnames)
			{
				items.RemoveAll(item => item.itemname == itemname);
				Session.SetBool(itemname, false);
			}
			// A used item is no longer in hand; another selected one stays selected.
			selectindex = items.IndexOf(selected);
			Refresh();
		}

		public void ItemTexChange(string spritename, string itemname)
		{
			ItemData item = items.Find(elm => elm.itemname == itemname);
			if (item != null)
			{
				item.spritename = spritename;
			}
			Refresh();
		}

		/// <summary>
		/// A tap on slot index: the first one takes the item in hand, a second one opens its up
		/// screen.
		/// </summary>
		public void OnItemSelect(int index)
		{
			if (index < 0 || index >= items.Count)
			{
				return;
			}
			AudioController.Play("btn");
			if (index == selectindex)
			{
				upscreen.Show(items[index].itemname);
				return;
			}
			selectindex = index;
			for (int i = 0; i < items.Count; i++)
			{
				Session.SetBool(items[i].itemname, i == selectindex);
			}
			Refresh();
		}

		void Refresh()
		{
			for (int i = 0; i < slots.Count; i++)
			{
				bool isitem = i < items.Count;
				slots[i].enabled = isitem;
				slots[i].sprite = isitem ? icons.Find(icon => icon != null && icon.name == items[i].spritename) : null;
				// The item in hand is drawn bright, the others dimmed.
				slots[i].color = i == selectindex ? Color.white : Color.gray;
			}
		}
	}
}
