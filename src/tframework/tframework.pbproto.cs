/*
 * Declares the protobuf-net enums for a shared message contract: SFPID numbers message kinds,
 * ePlatform numbers platforms, and oAttrtype numbers the value types an attribute can hold. The
 * integer on each member, not its name, is what goes into serialized data.
 */
namespace tframework
{
  #region Enums
  /// <summary>
  /// The members run from 1 to 6 with no 0, so default(SFPID) matches no named member.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"SFPID")]
  public enum SFPID
  {
    
    /// <summary>
    /// Each ProtoEnum Value repeats the member's constant, so changing one without the other breaks
    /// agreement with peers using this contract.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"SFPID_GATE_INFO_PUSH", Value=1)]
    SFPID_GATE_INFO_PUSH = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"SFPID_LOGIN_AWS", Value=2)]
    SFPID_LOGIN_AWS = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"SFPID_RELOGIN_PUSH", Value=3)]
    SFPID_RELOGIN_PUSH = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"SFPID_ATTR_SYNC", Value=4)]
    SFPID_ATTR_SYNC = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"SFPID_TICK_SYNC_AWS", Value=5)]
    SFPID_TICK_SYNC_AWS = 5,
            
    [global::ProtoBuf.ProtoEnum(Name=@"SFPID_BROADCAST_MSG", Value=6)]
    SFPID_BROADCAST_MSG = 6
  }
  
  /// <summary>
  /// ePlatform_Default is 0, so an unset ePlatform reads as Default.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ePlatform")]
  public enum ePlatform
  {
    
    [global::ProtoBuf.ProtoEnum(Name=@"ePlatform_Default", Value=0)]
    ePlatform_Default = 0,
            
    [global::ProtoBuf.ProtoEnum(Name=@"ePlatform_SuperSDK", Value=1)]
    ePlatform_SuperSDK = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"ePlatform_BaiduSDK", Value=2)]
    ePlatform_BaiduSDK = 2
  }
  
  /// <summary>
  /// Only int64, string, float and bool are named, numbered 1 to 4, with no 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"oAttrtype")]
  public enum oAttrtype
  {
    
    [global::ProtoBuf.ProtoEnum(Name=@"attr_int64", Value=1)]
    attr_int64 = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"attr_string", Value=2)]
    attr_string = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"attr_float", Value=3)]
    attr_float = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"attr_bool", Value=4)]
    attr_bool = 4
  }
  
  #endregion
}
