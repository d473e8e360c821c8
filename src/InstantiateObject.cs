/*
 * Creates a named instance of a prefab on Awake unless a GameObject with that name already exists,
 * so repeated Awake calls produce one object.
 */
using UnityEngine;

public class InstantiateObject : MonoBehaviour {
    public GameObject prefab;
    public string objectName;

    protected void Awake() {
        Instantiate(prefab, objectName);
    }

    public static void Instantiate(GameObject prefab, string objectName) {
        // GameObject.Find only sees active objects, so an inactive object with this name does not
        // stop a new one.
        if (GameObject.Find(objectName) == null) {
            GameObject newObject = Instantiate(prefab);
            newObject.name = objectName;
        }
    }
}
