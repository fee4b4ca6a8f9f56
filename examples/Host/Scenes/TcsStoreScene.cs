/*
 * Builds the store half of "TCSGame": a PromitView with a toast and a yes/no hint, a
 * GameUIManager, a ShowedList of ten skins in two rows, the buttons that open and close the store,
 * and a start-screen skin. Every object gets a RectTransform, and every button is a Click
 * component, so a host "tap" reaches the button's action through OnPointerClick. The prompt and
 * the store start inactive, and StoreBtn fills the list before it shows the store.
 */
using System;
using SnakeBalls;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Host.Scenes
{
	// The store part of "TCSGame": GameUIManager with PromitView and the gift button, the skin store
	// panel (ShowedList with ten Skins), its open/close buttons, and the start screen's shaking skin.
	public static class TcsStoreScene
	{
		// Stands in for a UI button's onClick, as one action (the host's `tap` sends OnPointerClick).
		internal class Click : MonoBehaviour, IPointerClickHandler
		{
			public Action onClick;
			/// <summary>
			/// The action is called directly, so a button needs onClick assigned before any tap.
			/// </summary>
			public void OnPointerClick(PointerEventData eventData) { onClick(); }
		}

		/// <summary>
		/// Every skin gets these same array instances rather than copies of them.
		/// </summary>
		static readonly Vector2[] BigHead = { new Vector2(80, 80), new Vector2(50, 50) };
		static readonly Vector3[] BigHeadPos = { new Vector3(0, 60, 0), new Vector3(0, 0, 0), new Vector3(0, -45, 0), new Vector3(0, -90, 0), new Vector3(0, -135, 0) };
		static readonly Vector2[] NormalHead = { new Vector2(60, 60), new Vector2(60, 60) };
		static readonly Vector3[] NormalPos = { new Vector3(0, 60, 0), new Vector3(0, 0, 0), new Vector3(0, -60, 0), new Vector3(0, -120, 0), new Vector3(0, -180, 0) };

		public static void Build()
		{
			var ui = Make("StoreUI", null);

			var promitObj = Make("Promit", ui);
			var promit = promitObj.AddComponent<PromitView>();
			promit.ToastObj = Make("Toast", promitObj);
			promit.ToastText = MakeText("ToastText", promit.ToastObj, "");
			// ClickOk, ClickYes and ClickNo are bound as actions on this PromitView when the scene
			// is built.
			Button("Ok", promit.ToastObj, promit.ClickOk);
			promit.HintObj = Make("Hint", promitObj);
			promit.HintText = MakeText("HintText", promit.HintObj, "");
			promit.YesBtnText = MakeText("YesText", Button("Yes", promit.HintObj, promit.ClickYes), "确定");
			promit.NoBtnText = MakeText("NoText", Button("No", promit.HintObj, promit.ClickNo), "取消");
			// Deactivating Promit after all its children exist leaves the toast and hint inactive
			// in the hierarchy.
			promitObj.SetActive(false);

			var manager = Make("GameUIManager", ui).AddComponent<GameUIManager>();
			manager.promitView = promit;
			manager.GiftObj = Make("Gift", ui);

			var store = Make("Store", ui);
			var list = store.AddComponent<ShowedList>();
			list.ItemObj = Make("Items", store);
			list.skins = new Skin[10];
			for (int i = 0; i < 10; i++)
			{
				list.skins[i] = MakeSkin("Skin" + i, list.ItemObj, true);
				// x is i % 5 × 220 − 440, giving -440, -220, 0, 220 and 440, and y is 200 for the
				// first five skins and -200 for the rest. Skin7 lands at (0, -200).
				list.skins[i].transform.localPosition = new Vector3(i % 5 * 220 - 440, i < 5 ? 200 : -200, 0);
			}
			// Closing only deactivates the store, and nothing else is reset.
			Button("StoreClose", store, () => store.SetActive(false));
			store.SetActive(false);
			// list.Show() runs while the store is still inactive, and the store is switched on
			// after it.
			Button("StoreBtn", ui, () => { list.Show(); store.SetActive(true); });

			// inStore is false here, so this skin's name, price, board and lock are never set.
			var start = MakeSkin("StartSkin", ui, false);
			start.gameObject.AddComponent<StartSkinShow>();
		}

		static Skin MakeSkin(string name, GameObject parent, bool inStore)
		{
			var go = Make(name, parent);
			var skin = go.AddComponent<Skin>();
			skin.Body = new Image[5];
			// Each skin has five body Images, which match the five entries in each position table.
			for (int i = 0; i < 5; i++)
				skin.Body[i] = Make(name + "Body" + i, go).AddComponent<Image>();
			skin.BigHeadDelta = BigHead;
			skin.HBdyPosition = BigHeadPos;
			skin.NormalHeadDelta = NormalHead;
			skin.NBdyPosition = NormalPos;
			skin.NormalSizeDelta = new Vector2(50, 50);
			skin.FirstPosition = new Vector3(0, 50, 0);
			skin.BodySpacing = 50;
			if (inStore)
			{
				skin.SkinNameText = MakeText(name + "Name", go, "");
				skin.SkinPriceText = MakeText(name + "Price", go, "");
				skin.Board = Make(name + "Board", go);
				// The board starts hidden, while the lock object is left active.
				skin.Board.SetActive(false);
				skin.LockImg = Make(name + "Lock", go);
			}
			return skin;
		}

		static GameObject Button(string name, GameObject parent, Action onClick)
		{
			var go = Make(name, parent);
			go.AddComponent<Click>().onClick = onClick;
			return go;
		}

		static Text MakeText(string name, GameObject parent, string text)
		{
			var t = Make(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		static GameObject Make(string name, GameObject parent)
		{
			// Every object in the store is made with a RectTransform.
			var go = new GameObject(name, typeof(RectTransform));
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			return go;
		}
	}
}
