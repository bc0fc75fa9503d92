using UnityEngine;

/// <summary>
/// Instantiates the Resources prefab named PrefAppName under this object and keeps the new object
/// in IGammeObject.
/// </summary>
public class InstantiateResources : MonoBehaviour
{
    public string PrefAppName;
    public GameObject IGammeObject;

    public void InstantiateObj()
    {
        IGammeObject = Instantiate(Resources.Load(PrefAppName) as GameObject);
        IGammeObject.transform.SetParent(transform, false);
    }
}
