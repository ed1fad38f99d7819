// Stand-in for the LanlerelAnimations animal controller asset: LanlerelInput hands the player's
// input to its animal, which walks by it and attacks or jumps when told. Written for this project
// from its callers; not the asset's code.
using UnityEngine;

namespace LanlerelAnimations
{
    public class Animal : MonoBehaviour
    {
        public float walkSpeed = 1f;
        public float actionTime = 0.5f;
        public Vector2 input;
        public string action = "";
        float m_ActionLeft;

        public bool Attack1
        {
            get => action == "Attack1";
            set { if (value) Act("Attack1"); }
        }

        public bool Jump
        {
            get => action == "Jump";
            set { if (value) Act("Jump"); }
        }

        void Act(string name)
        {
            action = name;
            m_ActionLeft = actionTime;
        }

        void Update()
        {
            var move = new Vector3(input.x, 0, input.y);
            if (move.sqrMagnitude > 1) move.Normalize();
            if (move != Vector3.zero)
            {
                transform.position += move * walkSpeed * Time.deltaTime;
                transform.rotation = Quaternion.LookRotation(move, Vector3.up);
            }
            if (m_ActionLeft > 0 && (m_ActionLeft -= Time.deltaTime) <= 0) action = "";
        }
    }

    public class LanlerelInput : MonoBehaviour
    {
        public Animal _animal;

        void Awake()
        {
            if (_animal == null) _animal = GetComponent<Animal>() ?? gameObject.AddComponent<Animal>();
        }

        public void UpdateInput(float h, float v)
        {
            _animal.input = new Vector2(h, v);
        }
    }
}
