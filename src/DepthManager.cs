using UnityEngine;

public static class DepthManager {
  public const int LOADING = -200;
  public const int FLOAT_PANEL_START = -220;

  static GameObject maskLayer;
  /// <summary>
  /// Index-aligned with maskLayers: entry i holds the panel and its noMask flag, so both lists are
  /// always added to and removed from together.
  /// </summary>
  static BetterList<GameObject> floatPanels = new BetterList<GameObject>();
  static BetterList<bool> maskLayers = new BetterList<bool>();

  public static void SET_FLOAT(GameObject obj, bool noMask = false) {
    floatPanels.Add(obj);
    maskLayers.Add(noMask);

    // The shared mask is created once, under the first masked panel's parent, and is scaled to the
    // screen size.
    if (!noMask && maskLayer == null) {
      var newMaskLayer = Object.Instantiate(Resources.Load("Black")) as GameObject;
      newMaskLayer.transform.parent = obj.transform.parent;
      newMaskLayer.transform.localScale = new Vector3(FPanelHelper.scrW(), FPanelHelper.scrH(), 1);
      newMaskLayer.GetComponent<UIPanel>().alpha = 0.8f;
      maskLayer = newMaskLayer;
    }
    RefreshLayers();
  }

  public static void HideAll() {
    if (maskLayer != null) {
        maskLayer.SetActive(false);
    }
    if (floatPanels.size > 0 && floatPanels[floatPanels.size-1] != null) {
        floatPanels[floatPanels.size-1].SetActive(false);
    }
  }

  public static void ShowAll() {
    RefreshLayers();
  }

  static void RefreshLayers() {
    var size = floatPanels.size;
    for (int i = 0; i < size; i++) { 
      if (floatPanels[i] != null) {
        var pos = floatPanels[i].transform.localPosition;
        // Each later panel sits 10 further along z, e.g. i=2 gives z=-240; the mask goes one unit
        // above, at -239.
        pos.z = FLOAT_PANEL_START - i * 10;
        floatPanels[i].transform.localPosition = pos;

        pos.x = 0;
        pos.y = 0;
        pos.z++;
        if (maskLayer != null) {
          maskLayer.transform.localPosition = pos;
        }

        // Only the last-added panel stays active; the mask ends up placed and toggled by that top
        // panel's flag.
        if (i != size - 1) {
          floatPanels[i].SetActive(false);
        } else {
          floatPanels[i].SetActive(true);
        }

        if (maskLayer != null) {
          maskLayer.SetActive(!maskLayers[i]);
        }
      } else {
        // DEL_FLOAT drops the entry and refreshes again, so this stale pass stops here.
        DEL_FLOAT(floatPanels[i]);
        return;
      }
    }

    // The mask is destroyed once no panels remain.
    if (floatPanels.size == 0) {
      Object.Destroy(maskLayer);
      maskLayer = null;
    }
  }

  public static void DEL_FLOAT(GameObject obj) {
    for (int i = 0; i < floatPanels.size; i++) {
      if (obj == floatPanels[i]) {
        floatPanels.RemoveAt(i);
        maskLayers.RemoveAt(i);
        break;
      }
    }
    RefreshLayers();
  }
}
