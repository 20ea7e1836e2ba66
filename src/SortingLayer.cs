using UnityEngine;
using UnityEngine.Rendering;

[ExecuteInEditMode,RequireComponent (typeof(Renderer))]
public class SortingLayer : MonoBehaviour
{
    [SerializeField, SortingLayerAttribute]
    string layerName = "Default";

    // Do not use sortingLayerID as each platform might have different Sorting Layer IDs,
    // instead use sortingLayerName which is always the same for a given sorting layer.
    [SerializeField]
    int orderInLayer;

    Renderer _renderer;

    void Awake () 
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    /// <summary>
    /// Runs in the editor when a field changes, so edits in the Inspector show at once.
    /// </summary>
    void OnValidate ()
    {
        LayerName = layerName;
        OrderInLayer = orderInLayer;
    }

    public string LayerName {
        get {
            return layerName;
        }
        set {
            layerName = value;
            foreach (var renderer in GetComponents<Renderer> ())
                renderer.sortingLayerName = layerName;
        }
    }

    public int OrderInLayer {
        get {
            return orderInLayer;
        }
        set {
            orderInLayer = value;
            foreach (var renderer in GetComponents<Renderer> ())
                renderer.sortingOrder = orderInLayer;
        }
    }
}

internal class SortingLayerAttribute : PropertyAttribute {}
