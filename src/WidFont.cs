/*
 * Depth-axis size label: placed from corners 6 and 0, offset along the direction from corner 7 to
 * corner 6, with text from the z size.
 */
using UnityEngine;

public class WidFont : SizeFont {
    protected override void Awake() {
        base.Awake();
    }

    public override void SetFontPos() {
        if (transform.parent.tag == "Combine") {
            UpdateBounds();
        }

        Vector3 dir = (_corners[6] - _corners[7]).normalized * deltaValue;

        Vector3 pos = _corners[6] + dir;
        Vector3 pos1 = _corners[0] + dir;

        float fD2 = (_size.z - 0.5f) / 2;

        transform.localPosition = new Vector3(pos.x + 0.2f, pos.y, fD2 + pos1.z + 0.5f - 0.08f);


        // Unlike the other labels, a missing ModelInfoConfig is looked up again here instead of
        // ending early.
        if (modelConfig == null) {
            modelConfig = GetComponentInParent<PickSizeShow>().GetComponent<ModelInfoConfig>();
        }

        if (transform.parent.tag == "Combine") {//判断自己是不是属于Combine
            _textMesh.text = ((int)(_size.z * 100)).ToString();
        } else {
            _textMesh.text = ((int)modelConfig.modelSize.z).ToString();
        }
    }
}
