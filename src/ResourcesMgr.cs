/*
 * Loads a Resources asset from an enum value: the type name picks the folder and the value's name
 * picks the file, so MusicType.UI.button loads res/music/UI/button.
 */
using UnityEngine;

public class ResourcesMgr : AudioSingleton<ResourcesMgr>
{

    public T Load<T>(object enumName) where T : UnityEngine.Object
    {
        // Name of a nested enum type leaves out MusicType, giving just BGM, UI and so on.
        string enumTypeName = enumName.GetType().Name;
        string path = string.Empty;
        switch (enumTypeName)
        {
            case "BGM":
                path = "res/music/BGM/" + enumName.ToString();
                break;
            case "UI":
                path = "res/music/UI/" + enumName.ToString();
                break;
            case "Player":
                path = "res/music/Player/" + enumName.ToString();
                break;
                case "Monster":
                path = "res/music/Monster/" + enumName.ToString();
                break;
                case "Weapon":
                path = "res/music/Weapon/" + enumName.ToString();
                break;
            default:
                break;
        }
        return Resources.Load<T>(path);
    }
}
