/*
 * Declares the log levels, speech modes, input and output speech languages and network states for
 * the YunvaIM layer, plus the signature its callbacks must match.
 */
using UnityEngine;

namespace YunvaIM
{
		public enum YvlogLevel {
				LOG_LEVEL_OFF = 0,
				LOG_LEVEL_DEBUG = 1,
				LOG_LEVEL_INFO = 2,
				LOG_LEVEL_ERROR = 3
		};
			
		public enum yvspeech
		{
				speech_file = 0,
				speech_file_and_url,
				speech_url,
				speech_live     //实时转语言
		};
			
		public enum Yvimspeech_language
		{
				/// <summary>
				/// Input languages start at 1, unlike the output languages, which start at 0.
				/// </summary>
				im_speech_zn = 1,      //简体中文
				im_speech_ct = 2,		//繁体中文
				im_speech_en = 3		//英文
		};
			
		public enum yvimspeech_outlanguage
		{
				im_speechout_simplified = 0,        //简体中文
				im_speechout_traditional,           //繁体中文
		};
			
		public enum YvNet
		{
				YvNetDisconnect = 0,
				YvNetConnect
		};
			
		public delegate void YvCallBack (CmdChannel type, uint cmdid, uint parser, uint context);
}
