using UnityEngine;

/// <summary>
/// Movement input from the pointer (mouse, or touch as the mouse). While pressed, the local role
/// heads from the stick's centre towards the pointer and moves; releasing stops it. The centre is
/// fixed near the bottom left, or where the press began (PersonalSettingData.MoveCtrlType). While
/// the role is reversed the heading is turned around.
/// </summary>
public class JoystickCtrl : MonoBehaviour
{
    /// <summary>Pixels the pointer must leave the centre by before the role moves.</summary>
    public float deadZone = 10f;

    private bool m_pressed;
    private Vector2 m_center;

    void Update()
    {
        RoleBase role = Singleton<MainGameManager>.GetInstance().CurrRole;
        if (Input.GetMouseButton(0))
        {
            Vector2 pos = Input.mousePosition;
            if (!m_pressed)
            {
                m_pressed = true;
                m_center = Singleton<PersonalSettingData>.GetInstance().MoveCtrlType == eCtrlType.followType
                    ? pos : new Vector2(Screen.width * 0.15f, Screen.height * 0.25f);
            }
            Vector2 stick = pos - m_center;
            if (role != null && Singleton<MainGameManager>.GetInstance().IsGameStart && stick.magnitude > deadZone)
            {
                if (role.dir < 0)
                {
                    stick = -stick;
                }
                role.SetAngle((int)role.GetAngleByVec(stick));
                role.SetMoveState(eMoveState.move);
            }
        }
        else if (m_pressed)
        {
            m_pressed = false;
            if (role != null)
            {
                role.SetMoveState(eMoveState.idle);
            }
        }
    }
}
