/*
 * Protobuf-net enums for the framework's login and tick-sync request ids and its error codes; each
 * attribute value matches its C# value.
 */
using ProtoBuf;

namespace tframework {
	[ProtoContract(Name = @"CFPID")]
	public enum CFPID
	{
		
		[ProtoEnum(Name = @"CFPID_LOGIN_REQ", Value = 1)]
		CFPID_LOGIN_REQ = 1,
		[ProtoEnum(Name = @"CFPID_RAPID_LOGIN_REQ", Value = 2)]
		CFPID_RAPID_LOGIN_REQ = 2,
		[ProtoEnum(Name = @"CFPID_TICK_SYNC_REQ", Value = 3)]
		CFPID_TICK_SYNC_REQ = 3
	}
	
	[ProtoContract(Name = @"FError")]
	public enum FError
	{
		
		[ProtoEnum(Name = @"ERROR_UNKNOWN", Value = 0)]
		ERROR_UNKNOWN = 0,
		[ProtoEnum(Name = @"ERROR_NO_ERROR", Value = 1)]
		ERROR_NO_ERROR = 1,
		[ProtoEnum(Name = @"ERROR_NO_GATE_EXISTS", Value = 2)]
		ERROR_NO_GATE_EXISTS = 2,
		/// <summary>
		/// Same name as monster.ErrorCode.ERROR_VERIFY_SDK, but 3 here rather than 23.
		/// </summary>
		[ProtoEnum(Name = @"ERROR_VERIFY_SDK", Value = 3)]
		ERROR_VERIFY_SDK = 3
	}
	
}
