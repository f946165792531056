// Stand-in for Standard Assets' first-person controller: it keeps whether the player may move and
// turn and the mouse-look settings; the host moves the player itself (the walk command).
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    [System.Serializable]
    public class MouseLook
    {
        public float XSensitivity = 2f;
        public float YSensitivity = 2f;

        public void Init(Transform character, Transform camera) { }
    }

    public class FirstPersonController : MonoBehaviour
    {
        public bool CanMove = true;
        public bool CanRotate = true;
        public MouseLook m_MouseLook = new MouseLook();
    }
}
