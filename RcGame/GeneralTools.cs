using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class GeneralTools
{
    /// <summary>
    /// True for 16:9 and wider screens.
    /// </summary>
    public static bool IsWidescreen()
    {
        return Screen.width * 9 >= Screen.height * 16;
    }

    public static string GetLoadedLevelName()
    {
        return SceneManager.GetActiveScene().name;
    }

    /// <summary>
    /// Adds a T to gameObject and copies the template's fields into it (those of T and of its bases
    /// up to Component, Behaviour or MonoBehaviour). A null template gives a plain new T.
    /// </summary>
    public static T AddComponent<T>(GameObject gameObject, T template) where T : Component
    {
        T component = gameObject.AddComponent<T>();
        if (template)
        {
            for (Type type = typeof(T); type != typeof(Component) && type != typeof(Behaviour) && type != typeof(MonoBehaviour); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    field.SetValue(component, field.GetValue(template));
                }
            }
        }
        return component;
    }
}
