/*
 * Positions a TextMesh label for the model's y-axis size and writes its value, using the corners
 * and BoxCollider of the nearest parent PickSizeShow. Init reads that data once at Awake;
 * SetFontPos refreshes it first when the parent is tagged Combine, then places the label and sets
 * its text. Subclasses override SetFontPos for the other axes.
 */
using UnityEngine;

public class SizeFont : MonoBehaviour {

    protected float deltaValue = 0.2f;
    protected TextMesh _textMesh;
    /// <summary>
    /// Box corners from PickSizeShow; the placements index up to 7.
    /// </summary>
    protected Vector3[] _corners = new Vector3[8];
    protected Vector3 _size;
    protected Vector3 _boxCenter;
    protected ModelInfoConfig modelConfig; //模型信息

    protected void UpdateBounds() {
        _corners = GetComponentInParent<PickSizeShow>().GetCorners();
        _boxCenter = GetComponentInParent<PickSizeShow>().GetComponent<BoxCollider>().center;
        _size = GetComponentInParent<PickSizeShow>().GetComponent<BoxCollider>().size;
    }

    protected virtual void Awake() {
        Init();
        Reset();
    }

    public void Init() {
        _textMesh = GetComponent<TextMesh>();
        _textMesh.characterSize = 0.03f;
        _textMesh.fontSize = 64;

        _corners = GetComponentInParent<PickSizeShow>().GetCorners();
        _boxCenter = GetComponentInParent<PickSizeShow>().GetComponent<BoxCollider>().center;
        _size = GetComponentInParent<PickSizeShow>().GetComponent<BoxCollider>().size;

        modelConfig = GetComponentInParent<PickSizeShow>().GetComponent<ModelInfoConfig>();
    }

    public void Reset() {
        if (_textMesh != null) {
            _textMesh.text = string.Empty;
        }
    }

    public virtual void SetFontPos() {
        if (transform.parent.tag == "Combine") {//判断自己是不是属于Combine
            UpdateBounds();
        }
        // Offset of deltaValue along the edge from corner 6 to corner 7, added to corner 4 to give
        // the label's x.
        Vector3 dir = (_corners[7] - _corners[6]).normalized * deltaValue;

        Vector3 pos = _corners[4] + dir;
        float fD2 = (_size.y - 0.5f) / 2 ;

        transform.localPosition = new Vector3(pos.x, fD2 + 0.06f, _size.z / 2 + _boxCenter.z);

        if (modelConfig == null) {
            Debug.Log("miss scirpt modelInfoConfig!!!!!");
            return;
        }
        // Combine objects show the collider height times 100, truncated, so 1.234 reads 123;
        // others show modelSize.y.
        if (transform.parent.tag == "Combine") { //判断自己是不是属于Combine
            _textMesh.text = ((int)(_size.y * 100)).ToString();
        } else {
            _textMesh.text = ((int)modelConfig.modelSize.y).ToString();
        }
    }
}
