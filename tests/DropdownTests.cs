/*
 * Tests build a BetterDropdown from an item prefab and check how it lays out its options, marks
 * the current one, moves keyboard focus, and closes on a pick or on Cancel. Menu adds an
 * EventSystem, a Content child and an item prefab 30 units high that carries a Toggle child with a
 * Text. Labels turns every Text in the menu into its text followed by its font style. SilentValues
 * checks that SetValue changes a slider, toggle or input field without firing onValueChanged,
 * while the plain setters do fire it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DropdownTests : SceneTest
{
    /// <summary>
    /// T chooses the item component on the prefab. The Toggle is a child of the prefab, so every
    /// item made from it has its own toggle and label.
    /// </summary>
    private static BetterDropdown Menu<T>() where T : DropdownMenuItem
    {
        Add<EventSystem>("Events");
        Transform root = Add<Transform>("Dropdown");
        Add<RectTransform>("Content", default, root);
        BetterDropdown menu = root.gameObject.AddComponent<BetterDropdown>();
        menu.Item = EngineHost.NewPrefab("Item");
        menu.Item.AddComponent<LayoutElement>().preferredHeight = 30;
        menu.Item.AddComponent<T>();
        Add<Toggle>("Toggle", default, menu.Item.transform).gameObject.AddComponent<Text>();
        return menu;
    }

    private static string Labels(BetterDropdown menu)
    {
        // Passing true includes inactive children, so labels still count while the menu is closed,
        // e.g. "o1Bold".
        return string.Join(" ", menu.GetComponentsInChildren<Text>(true).Select(l => l.text + l.fontStyle));
    }

    [Fact]
    public void Options()
    {
        BetterDropdown menu = Menu<DropdownMenuItem>();
        int inits = 0, closes = 0;
        DropdownMenuItem picked = null;
        menu.OnCloseDropdown = () => closes++;
        menu.SetMenuOptions(Enumerable.Range(0, 3).Select(i => new BetterDropdown.MenuOption
        {
            ItemName = "o" + i, IsOn = i > 0, OnInit = m => inits++, OnSelect = (on, m) => picked = m
        }).ToArray());
        DropdownMenuItem[] items = menu.MenuItems;
        Toggle[] t = menu.GetComponentsInChildren<Toggle>(true);
        Assert.Equal(3, inits);
        // Three items at a preferred height of 30 make the Content 90 high.
        Assert.Equal(90, menu.transform.Find("Content").GetComponent<RectTransform>().sizeDelta.y);
        Assert.Equal("o0Normal o1Bold o2Normal", Labels(menu));
        // Options o1 and o2 both start on, yet only items[1] becomes current and only its toggle
        // is on.
        Assert.Same(items[1], menu.CurrItem);
        Assert.True(t[1].isOn && !t[2].isOn);
        Assert.True(t[0].navigation.selectOnDown == t[1] && t[2].navigation.selectOnUp == t[1]);
        menu.OpenCloseDropdown();
        Assert.Same(t[1].gameObject, EventSystem.current.currentSelectedGameObject);
        // Turning o2 on must report items[2] and close the menu, which also hides its game object.
        t[2].isOn = true;
        Assert.Same(items[2], picked);
        Assert.False(menu.isOpen || menu.gameObject.activeSelf);
        menu.OpenCloseDropdown();
        // With _canCloseOnSelect off, picking o0 reports that item but leaves the menu open until
        // Cancel closes it. The pick with o2 and the Cancel make two closes.
        Set(items[0], "_canCloseOnSelect", false);
        t[0].isOn = true;
        Assert.True(menu.isOpen && picked == items[0]);
        Press("Cancel");
        Assert.False(menu.isOpen);
        Assert.Equal(2, closes);
    }

    [Fact]
    public void Languages()
    {
        StringManager strings = Add<StringManager>("Strings");
        // The language is set before the menu is built, so Francais starts bold; picking English
        // switches the language and the current item.
        strings.SetLanguage("Francais");
        BetterDropdown menu = Menu<LanguageItemScript>();
        menu.SetOptions(strings.GetLanguages());
        menu.OpenCloseDropdown();
        LanguageItemScript[] items = menu.GetComponentsInChildren<LanguageItemScript>();
        Assert.Equal("EnglishNormal FrancaisBold", Labels(menu));
        items[0].Toggle.isOn = true;
        Assert.Equal("English", strings.GetCurrentLanguage());
        Assert.Same(items[0], menu.CurrItem);
    }

    [Fact]
    public void SilentValues()
    {
        int calls = 0;
        Slider slider = Add<Slider>("Slider");
        Toggle toggle = slider.gameObject.AddComponent<Toggle>();
        InputField field = slider.gameObject.AddComponent<InputField>();
        slider.onValueChanged.AddListener(v => calls++);
        toggle.onValueChanged.AddListener(v => calls++);
        field.onValueChanged.AddListener(v => calls++);
        slider.SetValue(0.5f);
        toggle.SetValue(true);
        field.SetValue("a");
        // SetValue changed all three values while the call count stayed at 0.
        Assert.True(calls == 0 && slider.value == 0.5f && toggle.isOn && field.text == "a");
        slider.value = 1f;
        toggle.isOn = false;
        field.text = "b";
        Assert.Equal(3, calls);
        // The rectangle must follow Screen.width, so 800 gives (0, 0, 800, 1080) while the height
        // keeps its 1080.
        Screen.width = 800;
        Assert.Equal(new Rect(0, 0, 800, 1080), GameViewHelper.GetRect());
    }
}
