using UnityEngine;


/// <summary>
/// Defines methods for custom instantiation and destruction of networked GameObjects by PUN.
/// </summary>
/// <remarks>
/// Make sure the methods are implemented to find the prefab you want.
/// To destroy a GameObject properly, you need to know its source prefab.
/// </remarks>
public interface IPunPrefabPool
{
    /// <summary>
    /// This must return an object for any prefabId that PUN asks for. Destroy receives the objects
    /// this pool created.
    /// </summary>
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);
    void Destroy(GameObject gameObject);
}
