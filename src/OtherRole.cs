/// <summary>A role of another player or a robot, moved by the server's pushes.</summary>
public class OtherRole : RoleBase
{
    public OtherRole(OtherRoleCtrl _ctrl)
    {
        InitObj(_ctrl);
    }

    public override eObjType objType
    {
        get { return eObjType.OtherRole; }
    }
}
