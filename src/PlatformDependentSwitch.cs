/*
 * On the listed runtime platforms, sets the object's active state in Awake to activateOnStartup;
 * on any other platform it is left as it is.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlatformDependentSwitch : MonoBehaviour
{
    [Tooltip("List of platforms that this gameobject will not be enabled on")]
    [SerializeField] private List<RuntimePlatform> platformList = new List<RuntimePlatform>();

    private bool activateOnStartup;

    private void Awake()
    {
        if (platformList.Contains(Application.platform))
        {
            gameObject.SetActive(activateOnStartup);
        }
    }
}
