/*
 * Makes sure one copy of each of the two assigned prefabs exists when this component wakes,
 * creating a copy at the origin only when none is found by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class DontDestroy_Checker : MonoBehaviour {
    [SerializeField] public GameObject Gazemouse_Controller;
    [SerializeField] public GameObject Exe_Awaker;
    void Awake () {
        // Unity names a copy "<prefab name>(Clone)", so this lookup finds a copy made earlier;
        // GameObject.Find sees active objects only.
        if (GameObject.Find("Gazemouse_Controller(Clone)") == null) {
            Instantiate (Gazemouse_Controller, new Vector3 (0, 0, 0), Quaternion.identity);
        }
        if (GameObject.Find("Exe_Awaker(Clone)") == null) {
            Instantiate (Exe_Awaker, new Vector3 (0, 0, 0), Quaternion.identity);
        }
    }
    void Start () {
    }
    void Update () {
    }
}
