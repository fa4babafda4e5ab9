/*
 * Runs a scrollable dropdown of toggle items placed under a child named Content. The items come
 * from MenuOption entries passed to SetMenuOptions or, when none were given, from a string list
 * set by SetOptions, which is built as language items. Awake hides the panel and OpenCloseDropdown
 * toggles it. Opening builds the items the first time and only re-shows them later, then moves UI
 * selection to the checked item. Closing hides the items and raises OnCloseDropdown. Items are
 * linked for up/down navigation in creation order, and Content's height is the item count times
 * the item's preferred height.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using System;

/**
* BetterDropdown adds a dropdown menu to the parent GameObject.
*/
public class BetterDropdown : MonoBehaviour {

	#region Private Members
	/// <summary>
	/// The drop-down menu parent.
	/// </summary>
	public GameObject Item;
	/// <summary>
	/// The item marked current when the list is built: the first IsOn option, or the language item
	/// matching the current language.
	/// </summary>
	public  DropdownMenuItem CurrItem{ get; set; }
	//True iff a menu is visible.
	public bool isOpen = false;

	public ScrollRect ScrollRect {
		get{ return _scrollRect; }
	}
	public DropdownMenuItem[] MenuItems {
		get{ return _dropdownMenuItems; }
	}

	private RectTransform content;
	private RectTransform dropdownPanel;
    /// <summary>
    /// Invoked after the panel and its items are hidden; it may stay null.
    /// </summary>
    public System.Action OnCloseDropdown;

	/// <summary>
	/// Language items built by AddOptions are appended here and never removed.
	/// </summary>
	private List<LanguageItemScript> activeItems = new List<LanguageItemScript>();
	/// <summary>
	/// Strings built as language items when no MenuOption array has been stored.
	/// </summary>
	private List<string> optionList = new List<string>();
	private CanvasGroup _canvasGroup;
	private ScrollRect _scrollRect;
	/// <summary>
	/// Stored by SetMenuOptions so AddOptions can rebuild from it when Content has no children.
	/// </summary>
	private MenuOption[] _options;
	private DropdownMenuItem[] _dropdownMenuItems;

	#endregion

	[System.Serializable]
	public class MenuOption {
		public delegate void ItemSelectedDelegate(bool selected, DropdownMenuItem menuItem);
		public ItemSelectedDelegate OnSelect;
		public System.Action<DropdownMenuItem> OnInit;

		public string ItemName;
		public bool IsOn;
	};	

	// Public API

	/* Construct a drop down menu with options. */
	public void SetMenuOptions(params MenuOption[] options) {
		// Each call instantiates new items under Content without removing existing ones.
		_options = options;
		float menuItemHeight = Item.GetComponent<LayoutElement> ().preferredHeight;

		var toSelect = 0;
		var itemHasSelected = false;
		Selectable prevSelectionBtn = null;
		 _dropdownMenuItems = new DropdownMenuItem[options.Length];
		int idx = 0;
		foreach (var option in options) {
			var newMenuItemGO = Instantiate (Item);
			var menuItem = newMenuItemGO.GetComponent<DropdownMenuItem>();
			_dropdownMenuItems [idx] = menuItem;
			if (menuItem) {
				menuItem.Dropdown = this;
				menuItem.SetText (option.ItemName);
			}
			if (option.OnInit != null) {
				option.OnInit (menuItem);
			}

			var toggle = newMenuItemGO.GetComponentInChildren<Toggle> ();
			// Chains navigation: the first toggle has no up target, and each later toggle points
			// up to the previous one, which points down to it. With items A, B, C, A↔B and B↔C are
			// linked, and C keeps the prefab's down target.
			if (prevSelectionBtn == null) {
				prevSelectionBtn = toggle;
				var nav = toggle.navigation;
				nav.selectOnUp = null;
				toggle.navigation = nav;
			} else {
				var nav = toggle.navigation;
				nav.selectOnUp = prevSelectionBtn;
				toggle.navigation = nav;

				var prev_nav = prevSelectionBtn.navigation;
				prev_nav.selectOnDown = toggle;
				prevSelectionBtn.navigation = prev_nav;
				prevSelectionBtn = toggle;
			}
			// Only the first option with IsOn set is checked, highlighted and made CurrItem; any
			// later IsOn options are forced off.
			if (option.IsOn && !itemHasSelected) {
				toggle.isOn = true;
				menuItem.Highlight ();
				itemHasSelected = true;
				CurrItem = menuItem;
			} else {
				toggle.isOn = false;
			}

			// Per-iteration copy captured by the listener, so each closure uses its own option.
			var opt = option;
			// Attached after isOn is assigned, so the initial state does not call OnSelect. After
			// a change, an open dropdown closes when the item allows it; the this check skips a
			// destroyed dropdown.
			toggle.onValueChanged.AddListener (delegate(bool isOn) { 
				opt.OnSelect(isOn, menuItem);
				if (this && gameObject.activeInHierarchy && 
				    isOpen && menuItem.CanCloseOnSelect()) {
				    OpenCloseDropdown();
				} 
			});

			// Add the menu item as a child of 'content'
			newMenuItemGO.transform.SetParent (content.transform, false);
			// idx counts created items and sets Content's height after the loop; for example, 5
			// items with preferred height 40 give 200.
			idx++;
		}

		// Ad this after the menu items are added.
		content.sizeDelta = new Vector2 (content.sizeDelta.x, idx * menuItemHeight);
	}

	/// <summary>
	/// Hides the panel at once. Content must be a direct child, otherwise GetComponent on the null
	/// lookup result throws.
	/// </summary>
	void Awake () {
		dropdownPanel = GetComponent<RectTransform> ();
		_canvasGroup = GetComponent<CanvasGroup> ();
		content = transform.FindChild ("Content").GetComponent<RectTransform> ();
		gameObject.SetActive (false);
		_scrollRect = GetComponent<ScrollRect>();
	}

	/// <summary>
	/// Updates the Menu state after the OpenOptions button is pressed.
	/// </summary>
	public void OpenCloseDropdown() {
		// Items are deactivated rather than destroyed, so the next open can re-show them without
		// rebuilding.
		if (isOpen) {
			gameObject.SetActive(false);
			if (_canvasGroup) {
				_canvasGroup.blocksRaycasts = false;
			}
			ClearOptions ();
            if(OnCloseDropdown != null)
            {
                OnCloseDropdown();
            }
		} else {
			// Items are added while the panel is still inactive. Selection runs only after
			// activation, because GetComponentsInChildren skips inactive objects by default.
			AddOptions();
			gameObject.SetActive(true);
			SetSelectionToSelectedToggle ();
			if (_canvasGroup) {
				_canvasGroup.blocksRaycasts = true;
			}
		}
		// Flipped last, so OnCloseDropdown and other calls made during this method still see the
		// old value.
		isOpen = !isOpen;
	}

	/// <summary>
	/// Moves event-system selection to the first checked toggle, or to the first toggle when none
	/// is checked, so keyboard or controller navigation has a start. The item's OnSelected call is
	/// deferred by one frame.
	/// </summary>
	void SetSelectionToSelectedToggle()
	{
		var hasSelected = false;
		var toggles = GetComponentsInChildren<Toggle> ();
		foreach (var toggle in toggles) {
			if (toggle.isOn) {				
				EventSystem.current.SetSelectedGameObject (toggle.gameObject);
				if (toggle.transform.parent && toggle.GetComponent<ShowTextOnSelectedButtonScript> ()) {
					ShowTextOnSelectedButtonScript.SetSelected (toggle.GetComponent<ShowTextOnSelectedButtonScript> ());
				} 
				if(toggle.transform.parent.GetComponent<DropdownMenuItem>())
				{					
					var toggleLocal = toggle;
					TweenUtilities.RunAfterFrame (delegate {
						toggleLocal.transform.parent.GetComponent<DropdownMenuItem> ().OnSelected (true, true);
					});
				}
				UIEventSyncExtensions.SetValue (toggle, false); //manually update anim states.
				hasSelected = true;
				break;
			}
		}
		if(!hasSelected && toggles.Length > 0)
		{ 
			//avoid having none-selected.
			var toggle = toggles [0];
			EventSystem.current.SetSelectedGameObject (toggle.gameObject);
			if (toggle.transform.parent && toggle.GetComponent<ShowTextOnSelectedButtonScript> ()) {
				ShowTextOnSelectedButtonScript.SetSelected(toggle.GetComponent<ShowTextOnSelectedButtonScript>());
			} 
			if(toggle.transform.parent.GetComponent<DropdownMenuItem>()) {
				var toggleLocal = toggle;
				TweenUtilities.RunAfterFrame (delegate {
					toggleLocal.transform.parent.GetComponent<DropdownMenuItem>().OnSelected(true,true);
				});
			}
		}
	}

	// Removes the OptionList item game objects from the dropdown.
	private void ClearOptions() {
		for (int i = 0; i < content.transform.childCount; ++i) {
			GameObject  go = content.transform.GetChild(i).gameObject;
			if (go.gameObject != content.gameObject) {
				go.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Only stores the list. It is built on the next open, and only when no MenuOption array is
	/// stored and Content is empty.
	/// </summary>
	public void SetOptions(List<string> list) {
		optionList = list;	
	}

	private void AddOptions() {
		// The flag is set for any child, active or not, so once items exist they are only re-shown
		// here and never rebuilt.
		bool hasActiveChild = false;
		for (int i = 0; i < content.transform.childCount; ++i) {
			GameObject  go = content.transform.GetChild(i).gameObject;
			if (go.gameObject != content.gameObject) {
				go.gameObject.SetActive(true);
			}
			hasActiveChild = true;
		}
		if (hasActiveChild) {
			return;
		}

		if (_options != null) {
			MonoBehaviour.print ("Calling setmenuoptions in betterdropdown");
			SetMenuOptions (_options);
		} else {
			// Language branch: each string becomes a LanguageItemScript item whose index is its
			// position in the list.
			float height = Item.GetComponent<LayoutElement> ().preferredHeight;
			int current = 0;
			Selectable prevSelectionBtn = null;
			foreach (string s in optionList) {
				GameObject newItem = Instantiate (Item);
				LanguageItemScript li = newItem.GetComponent<LanguageItemScript> ();
				li.Dropdown = this;
				li.Init (current++, s);
				newItem.transform.SetParent (content.transform, false);
				li.SetDropdown (this);
				if (prevSelectionBtn == null) {
					prevSelectionBtn = li.Toggle;
					var nav = li.Toggle.navigation;
					nav.selectOnUp = null;
					li.Toggle.navigation = nav;
				} else {
					var nav = li.Toggle.navigation;
					nav.selectOnUp = prevSelectionBtn;
					li.Toggle.navigation = nav;

					var prev_nav = prevSelectionBtn.navigation;
					prev_nav.selectOnDown = li.Toggle;
					prevSelectionBtn.navigation = prev_nav;
					prevSelectionBtn = li.Toggle;
				}
				// Here the listener is attached before isOn is set, so setting the toggle can
				// raise li.OnValueChanged when the value changes.
				li.Toggle.onValueChanged.AddListener(li.OnValueChanged);
				
				// The entry equal to the current language is highlighted, checked and made
				// CurrItem; all other entries are unchecked.
				if ( s == Singleton<StringManager>.Instance.GetCurrentLanguage()) {
					li.Highlight();
					li.Toggle.isOn = true;
					CurrItem = li;
				} else {
					li.Toggle.isOn = false;
				}
				
				activeItems.Add(li);
			}

			// Need to do this after
			content.sizeDelta = new Vector2 (content.sizeDelta.x, (current) * height);
		}
	}
	/// <summary>
	/// While the dropdown is open, the Cancel input closes it through the same path as the toggle
	/// button.
	/// </summary>
	void Update () {

		if (!isOpen) {
			return;
		}
		if (Input.GetButtonDown ("Cancel")) {
			OpenCloseDropdown ();
		}
	}
}
