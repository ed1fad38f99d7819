/*
 * Places and fills the x-axis size label from the parent's box corners; Combine parents show the
 * collider width times 100, others the configured model size.
 */
using UnityEngine;

public class LenFont : SizeFont {

    protected override void Awake() {
        base.Awake();
    }

    public override void SetFontPos() {
        if (transform.parent.tag == "Combine") {
            UpdateBounds();
        }

        // Steps deltaValue past corner 7, continuing the direction from corner 3 to corner 7.
        Vector3 dir = _corners[7] + (_corners[7] - _corners[3]).normalized * deltaValue;

        float fD2 = (_size.x - 0.5f) / 2;

        transform.localPosition = new Vector3(fD2 - 0.08f + _corners[6].x + 0.5f, dir.y, dir.z - 0.2f);


        if (modelConfig == null) {
            Debug.Log("miss scirpt modelInfoConfig!!!!!");
            return;
        }
        if (transform.parent.tag == "Combine") {
            _textMesh.text = ((int)(_size.x * 100)).ToString();
        } else {
            _textMesh.text = ((int)modelConfig.modelSize.x).ToString();
        }


    }
}
