/*
 * Loads localized UI text from an XML text asset into a dictionary keyed by the StringId enum,
 * holding one language at a time. Awake publishes the component in the static _instance field and,
 * when auto-detect is on, picks _defaultLangId from the system language, but it does not load
 * anything. The first GetItem call triggers Refresh, which scans every Item element and hands each
 * one to ParserItem to keep the SubItem text for the current language, else the text stored under
 * an empty language key, else an empty string. In the editor, OnDrawGizmos re-registers the
 * instance and reloads whenever the inspector's default language differs from the loaded one.
 */
using System.IO;
using System.Xml;

using System ;
using System.Collections.Generic ;

using System.Xml.Serialization ;
using System.Xml.Schema ;

using UnityEngine ;
using UnityEngine.SocialPlatforms ;

#pragma warning disable 414

// StringTable.xml 파일을 읽고 C#으로 구현된 string table을 간결하게 만든다.

/// string table singleton class
[System.Serializable] // 유니티에게 클래스를 인스펙터에 표시할 수 있도록 해줍니다.
[ExecuteInEditMode]   // 에디터 모드에서 OnDrawGizmos() 가 수행되게 해줍니다.
public class StringTable : MonoBehaviour
{
	/// <summary>
	/// The member names are matched as text, because ParserItem compares _currLangId.ToString()
	/// with each SubItem's LangId attribute, so renaming a member (for example ko_KR) stops that
	/// language from matching the XML. Count is not a language; _currLangId uses it to mean that
	/// nothing has been loaded yet.
	/// </summary>
	public enum LangId  // xml 파일에서 csv로 사용중 (낱개로사용하지 않음)
	{
		en_US,
		ko_KR,
		es_ES,
		zh_CN,
		zh_TW,
		ja_JP,
		de_DE,
		fr_FR,
		Count
	}

	/// <summary>
	/// XML Entity 일 수 있는 문자는 '<' ... '&' 입니다. 이 문자는 각각 &lt; ... &amp; 로 사용할 수 있습니다.
	/// </summary>
	[System.Serializable]
	public enum StringId
	{
		// The Object & GUI Interface
		Null  							   = 0,
		/// <summary>
		/// Only the member names and values matter to the parser: Enum.Parse maps an Item's
		/// StringId attribute to a member either by its exact, case-sensitive name such as
		/// "GUI_START_BUTTON" or by a numeric string such as "1000". Renaming or renumbering a
		/// member therefore has to be matched in the XML.
		/// </summary>
		GUI_START_BUTTON  				   = 1000  ,
		GUI_OPTION_BUTTON  				   = 1001  ,
		GUI_USERGOLD_INT  				   = 1100  ,
		GUI_USERCOCO_INT  				   = 1101  ,
		GUI_MAIN_BUTTON  				   = 1102  ,
		GUI_WEAPON_BUTTON  				   = 1103  ,
		GUI_CASTLE_BUTTON  				   = 1104  ,
		GUI_GOODS_BUTTON  				   = 1105  ,
		GUI_CHARACTER_BUTTON  			   = 1106  ,
		GUI_CASH_BUTTON  				   = 1107, 
		GUI_ITEMNAME_STRING  			   = 1200  ,
		GUI_GOLDCOST_INT 				   = 1201  ,
		GUI_COCOCOST_INT  				   = 1202  ,
		GUI_BUY_BUTTON  				   = 1203  ,
		GUI_UPGRADE_BUTTON  			   = 1204  ,
		GUI_CURRENTLEVEL_INT  			   = 1205  ,
		GUI_NEXTLEVEL_INT  				   = 1206  ,
		GUI_CURRENTATTACK_INT  			   = 1207  ,
		GUI_NEXTATTACK_INT  			   = 1208  ,
		GUI_CURRENTDELAY_INT  			   = 1209,
		GUI_NEXTDELAY_INT  				   = 1210,
		GUI_CURRENTMANACOST_INT 		   = 1211,
		GUI_NEXTMANACOST_INT 			   = 1212,
		GUI_INPUT_SHOPCOMMON_INT           = 1213,
		GUI_CASTLELEVEL_INT				   = 1214,
		GUI_COSTOFF_INT				 	   = 1215,
		GUI_INPUT_SHOPCOMMONUPGRADE_INT    = 1216,

		GUI_ITEMDESCRIPT_STRING  		   = 1500  ,
		GUI_INPUT_INT					   = 2000  ,
		GUI_INPUT_STRING				   = 3000  ,
		GUI_INPUT_PERCENT                  = 3001  ,
		GUI_UPGRADE_MAX                    = 3002  ,
		GUI_YES_STRING					   = 4000  ,
		GUI_NO_STRING					   = 4001  ,
		GUI_OK_STRING					   = 4002  ,
		GUI_CANCEL_STRING                  = 4003  ,
		GUI_INAPP_GOLD_STIRNG              = 4004  ,
		GUI_INAPP_CASH_STIRNG              = 4005  ,
		
		// Stage Counting Interface
		GUI_CURRENTSTAGE_STRING			   = 5000  ,
		GUI_CURRENTKILL_STRING			   = 5001  ,
		GUI_TOTALKILL_STRING			   = 5002  ,
		GUI_GETCOIN_STRING				   = 5003  ,
		GUI_CASTLEHP_STRING				   = 5004  ,
		GUI_ACCURACY_STRING				   = 5005  ,

		// Popup Interface
		POPUP_TITLE_WEAPON_SLOT_IS_EMPTY   = 10000  ,
		POPUP_MESSAGE_WEAPON_SLOT_IS_EMPTY = 10001  ,
		POPUP_TITLE_PLEASE_SELECT_A_ITEM_MOUNTED			= 10002  ,
		POPUP_MESSAGE_PLEASE_SELECT_A_ITEM_MOUNTED			= 10003  ,
		POPUP_TITLE_CAN_BE_MOUNTED_AFTER_PURCHASE 			= 10004  ,
		POPUP_MESSAGE_CAN_BE_MOUNTED_AFTER_PURCHASE 		= 10005  ,
		POPUP_TITLE_CAN_NOT_BUY 							= 10006  ,
		POPUP_MESSAGE_CAN_NOT_BUY 							= 10007  ,
		POPUP_TITLE_NOT_ENOUGH_GOLD 						= 10008  ,
		POPUP_MESSAGE_NOT_ENOUGH_GOLD 						= 10009  ,
		POPUP_TITLE_NOT_ENOUGH_COCO 						= 10010  ,
		POPUP_MESSAGE_NOT_ENOUGH_COCO 						= 10011  ,
		POPUP_TITLE_DO_YOU_WANT_TO_UPGRADE					= 10012  ,
		POPUP_MESSAGE_DO_YOU_WANT_TO_UPGRADE				= 10013  ,
		POPUP_TITLE_DO_YOU_WANT_TO_BUY						= 10014  ,
		POPUP_MESSAGE_DO_YOU_WANT_TO_BUY					= 10015  ,
		POPUP_TITLE_PLEASE_EQUIP_WEAPON					    = 10016  ,
		POPUP_MESSAGE_PLEASE_EQUIP_WEAPON					= 10017  ,
		POPUP_TITLE_CONSUME_EQUIPMENT_IS_NOT_AVAILABLE	    = 10018  ,
		POPUP_MESSAGE_CONSUME_EQUIPMENT_IS_NOT_AVAILABLE  	= 10019  ,
		POPUP_TITLE_DO_YOU_WANT_TO_GIVE_UP					= 10020  ,
		POPUP_MESSAGE_DO_YOU_WANT_TO_GIVE_UP				= 10021  ,
		POPUP_TITLE_DO_YOU_WANT_TO_QUIT						= 10022  ,
		POPUP_MESSAGE_DO_YOU_WANT_TO_QUIT					= 10023  ,
		POPUP_TITLE_WEAPON_SLOT_IS_NOT_ENOUGH				= 10024  ,
		POPUP_MESSAGE_WEAPON_SLOT_IS_NOT_ENOUGH				= 10025  ,
		POPUP_TITLE_CONSUME_EQUIPMENT_TO_STAGE_INDEX_IS_LOW	= 10026  ,
		POPUP_MESSAGE_CONSUME_EQUIPMENT_TO_STAGE_INDEX_IS_LOW= 10027  ,
		POPUP_TITLE_ITEM_UPGRADES_TO_STAGE_INDEX_IS_LOW	    = 10028  ,
		POPUP_MESSAGE_ITEM_UPGRADES_TO_STAGE_INDEX_IS_LOW	= 10029  ,
		POPUP_TITLE_REVIEW									= 10030  ,
		POPUP_MESSAGE_REVIEW								= 10031  ,
		POPUP_TITLE_IAP_WAIT								= 10032  ,
		POPUP_MESSAGE_IAP_WAIT								= 10033  ,
		POPUP_TITLE_IAP_GOLD_WAS_PAID						= 10034  ,
		POPUP_MESSAGE_IAP_GOLD_WAS_PAID						= 10035  ,
		POPUP_TITLE_IAP_CASH_WAS_PAID						= 10036  ,
		POPUP_MESSAGE_IAP_CASH_WAS_PAID						= 10037  ,

		// Popup V.C Message
		POPUP_TITLE_VC_WAIT									= 12000  ,
		POPUP_MESSAGE_VC_WAIT								= 12001  ,
		POPUP_TITLE_VC_ERROR								= 12002  ,
		POPUP_MESSAGE_VC_ERROR								= 12003  ,
		POPUP_TITLE_GIFT_GOLD								= 12004  ,
		POPUP_MESSAGE_GIFT_GOLD								= 12005  ,
		POPUP_TITLE_GIFT_CASH								= 12006  ,
		POPUP_MESSAGE_GIFT_CASH								= 12007  ,
		POPUP_TITLE_CPI_GOLD_AND_CASH						= 12100	 ,
		POPUP_MESSAGE_CPI_GOLD_AND_CASH						= 12101	 ,
		POPUP_TITLE_CPI_GOLD								= 12102	 ,
		POPUP_MESSAGE_CPI_GOLD								= 12103	 ,
		POPUP_TITLE_CPI_CASH								= 12104	 ,
		POPUP_MESSAGE_CPI_CASH								= 12105	 ,
		POPUP_TITLE_LASTSTAGE_NOTICE						= 12106  ,
		POPUP_MESSAGE_LASTSTAGE_NOTICE						= 12107  ,
		POPUP_MESSAGE_CHARGECHECK_GOLD						= 12108  ,
		POPUP_MESSAGE_CHARGECHECK_STAR						= 12109  ,
		POPUP_TITLE_CHARGECHECK								= 12110  ,


		// Title
		// GameObject.name Naming Rule
		// [TYPE]_[NAME]_[INDEX] ex)ITEMINFO_WEAPON_1
		// ex) CASTLE_WOOD_1_HP
		ITEMINFO_NAME_1001  					= 100000  ,
		ITEMINFO_NAME_1002  					= 100001  ,
		ITEMINFO_NAME_1003  					= 100002  ,
		ITEMINFO_NAME_1004  					= 100003  ,
		ITEMINFO_NAME_1005   					= 100004 , 
		ITEMINFO_NAME_1006  					= 100005  ,
		ITEMINFO_NAME_1007  					= 100006  ,
		ITEMINFO_NAME_1008  					= 100007  ,
		ITEMINFO_NAME_1009   					= 100008 , 
		ITEMINFO_NAME_1010  					= 100009  ,
		ITEMINFO_NAME_1011  					= 100010  ,
		ITEMINFO_NAME_1012  					= 100011  ,
		ITEMINFO_NAME_1013   					= 100012 , 
		ITEMINFO_NAME_1014  					= 100013  ,
		ITEMINFO_NAME_1015  					= 100014  ,
		/// <summary>
		/// These castle entries share the 100000 block with the item names, so the value order here
		/// does not follow the name prefixes.
		/// </summary>
		CASTLEWOOD_1 							= 100015  ,
		CASTLEWOOD_2 							= 100016  ,
		CASTLEWOOD_3 							= 100017  ,
		CASTLEWOOD_4 							= 100018  ,
		CASTLEWOOD_5 							= 100019  ,
		CASTLEWOOD_6 							= 100020  ,
		ITEMINFO_NAME_3001   					= 100021 , 
		ITEMINFO_NAME_3002   		 			= 100022 ,
		ITEMINFO_NAME_3003   					= 100023 , 
		ITEMINFO_NAME_3004   					= 100024 , 
		ITEMINFO_NAME_3005   					= 100025 ,
		ITEMINFO_NAME_4001   					= 100026 ,
		ITEMINFO_NAME_4002   					= 100027 ,
		ITEMINFO_NAME_4003   					= 100028 ,
		ITEMINFO_NAME_4004   					= 100029 , 
		ITEMINFO_NAME_4005   					= 100030 ,

		// ConstantTable Description
		ITEMINFO_WEAPON_DESC_1001			 	= 100031 ,
		ITEMINFO_WEAPON_DESC_1002			 	= 100032 ,
		ITEMINFO_WEAPON_DESC_1003			 	= 100033 ,
		ITEMINFO_WEAPON_DESC_1004			 	= 100034 ,
		ITEMINFO_WEAPON_DESC_1005			 	= 100035 ,
		ITEMINFO_WEAPON_DESC_1006			 	= 100036 ,
		ITEMINFO_WEAPON_DESC_1007			 	= 100037 ,
		ITEMINFO_WEAPON_DESC_1008			 	= 100038 ,
		ITEMINFO_WEAPON_DESC_1009			 	= 100039 ,
		ITEMINFO_WEAPON_DESC_1010			 	= 100040 ,
		ITEMINFO_WEAPON_DESC_1011			 	= 100041 ,
		ITEMINFO_WEAPON_DESC_1012			 	= 100042 ,
		ITEMINFO_WEAPON_DESC_1013			 	= 100043 ,
		ITEMINFO_WEAPON_DESC_1014			 	= 100044 ,
		ITEMINFO_WEAPON_DESC_1015			 	= 100045 ,
		
		ITEMINFO_CASTLE_DESC_2001			 	= 100046 ,
		ITEMINFO_CASTLE_DESC_2002			 	= 100047 ,
		ITEMINFO_CASTLE_DESC_2003			 	= 100048 ,
		ITEMINFO_CASTLE_DESC_2004			 	= 100049 ,
		ITEMINFO_CASTLE_DESC_2005			 	= 100050 ,
		ITEMINFO_CASTLE_DESC_2006			 	= 100051 ,
		
		ITEMINFO_MAGIC_DESC_3001			 	= 100052 ,
		ITEMINFO_MAGIC_DESC_3002			 	= 100053 ,
		ITEMINFO_MAGIC_DESC_3003			 	= 100054 ,
		ITEMINFO_MAGIC_DESC_3004			 	= 100055 ,
		ITEMINFO_MAGIC_DESC_3005			 	= 100056 ,
		
		ITEMINFO_ARMOR_DESC_4001			 	= 100057 ,
		ITEMINFO_ARMOR_DESC_4002			 	= 100058 ,
		ITEMINFO_ARMOR_DESC_4003			 	= 100059 ,
		ITEMINFO_ARMOR_DESC_4004			 	= 100060 ,
		ITEMINFO_ARMOR_DESC_4005			 	= 100061 ,
		ITEMINFO_ARMOR_DESC_4006			 	= 100062 ,

		// SUPORT LIST
		ITEMINFO_NAME_10001 					= 101000  ,
		ITEMINFO_NAME_10002 					= 101001  ,
		ITEMINFO_NAME_10003 					= 101002  ,
		ITEMINFO_NAME_10004 					= 101003  ,
		ITEMINFO_NAME_10011 					= 101004  ,
		ITEMINFO_NAME_10012 					= 101005  ,
		ITEMINFO_NAME_10013 					= 101006  ,
		ITEMINFO_NAME_10014 					= 101007,

		// ARMOR ABOUT
		GUI_ARMOREQUIP_BUTTON                   = 103000,
		GUI_ARMORSTATETOTAL						= 103001,

		// SYSTEM MESSAGE
		GUI_USERDATA_INITIALIZATION_BUTTON		= 110000,

		// Heatsink
		GUI_OVERHEATDOWN_TEXT					= 111000,

		// HELP Item Description
		ITEMINFO_CASTLE_DESC_2007			 	= 120000 ,
		ITEMINFO_CASTLE_DESC_2008			 	= 120001 ,
		ITEMINFO_CASTLE_DESC_2009			 	= 120002 ,
		ITEMINFO_CASTLE_DESC_2010			 	= 120003 ,
		ITEMINFO_CASTLE_DESC_2011			 	= 120004 ,
		ITEMINFO_CASTLE_DESC_2012			 	= 120005 ,
		ITEMINFO_CASTLE_DESC_2013			 	= 120006 ,
		ITEMINFO_CASTLE_DESC_2014			 	= 120007 ,
		ITEMINFO_CASTLE_DESC_2015			 	= 120008 ,
		ITEMINFO_CASTLE_DESC_2016			 	= 120009 ,
		ITEMINFO_CASTLE_DESC_2017			 	= 120010 ,
		ITEMINFO_CASTLE_DESC_2018			 	= 120011 ,

		CASTLESTONE_1 							= 121000  ,
		CASTLESTONE_2 							= 121001  ,
		CASTLESTONE_3 							= 121002  ,
		CASTLESTONE_4 							= 121003  ,
		CASTLESTONE_5 							= 121004  ,
		CASTLESTONE_6 							= 121005  ,

		CASTLEIRON_1 							= 121006  ,
		CASTLEIRON_2 							= 121007  ,
		CASTLEIRON_3 							= 121008  ,
		CASTLEIRON_4 							= 121009  ,
		CASTLEIRON_5 							= 121010  ,
		CASTLEIRON_6 							= 121011  ,

		ITEMINFO_NAME_3006   		 			= 122000 ,
		ITEMINFO_NAME_3007   					= 122001 ,
		ITEMINFO_NAME_3008   					= 122002 ,
		
		// 131000
		GUI_BULLETEMPTY_STRING					= 131000 ,
		GUI_RUSHSTART_STRING					= 131001 ,
		GUI_BOSSSTART_STRING					= 131002 ,
		GUI_MONEYEMPTY_STRING					= 131003,
		GUI_RESULTTIP_STRING					= 131004,

		GUI_TITLE_PAUSE							= 131200,
		/// <summary>
		/// Source order and value order differ here: this member is 131100, which is below
		/// GUI_TITLE_PAUSE at 131200. Parsing and lookup only use names and values, so the order in
		/// which members appear in the source has no effect.
		/// </summary>
		ITEMINFO_NAME_2001						= 131100,		// Mana
		GUI_CASTLEHEALING_STRING				= 131500,		// 포션
		GUI_BULLETRECOVERY_STRING				= 131501,		// 탄환 회복
		GUI_WEAPONCOOLDOWNFAST_STRING			= 131502,		// 발사속도 업
		GUI_WEAPONATTACKUP_STRING				= 131503,		// 공격력 UP
		GUI_BLOODSUCK_STRING					= 131504,		// 흡혈
		GUI_BULLETUNLIMIT_STRING				= 131505,		// 무한 안면 사격
		GUI_WEAPONCOOLDOWNFAST_MAGIC_STRING		= 131506,		// 발사속도 업(매직)
		GUI_CASTLEHEALING_MAGIC_STRING			= 131507,		// 매직 힐

		// HELP
		HELP_WEAPON_TITLE						= 200000 ,
		HELP_WEAPON_SUBTITLE					= 200001 ,
		HELP_WEAPON_DAMAGE						= 200002 ,
		HELP_WEAPON_CRITICAL					= 200003 ,
		HELP_WEAPON_MAXBULLET					= 200004 ,
		HELP_WEAPON_RECBULLET					= 200005 ,
		HELP_WEAPON_KNOCKBACK					= 200006 ,
		HELP_WEAPON_TOOLTIP						= 200007 ,
		HELP_SKILL_TITLE						= 201000 ,
		HELP_SKILL_SUBTITLE						= 201001 ,
		HELP_SKILL_PIERCE						= 201002 ,
		HELP_SKILL_MULTIPLE						= 201003 ,
		HELP_SKILL_BOMB							= 201004 ,
		HELP_SKILL_ICE							= 201005 ,
		HELP_SKILL_FIRE							= 201006 ,
		HELP_SKILL_LIGHTNING					= 201007 ,
		HELP_SKILL_ALLAREA						= 201008 ,
		HELP_SKILL_TOOLTIP						= 201009 ,
		HELP_CASTLE_TITLE						= 202000 ,
		HELP_CASTLE_SUBTITLE					= 202001 ,
		HELP_CASTLE_CASTLEHP					= 202002 ,
		HELP_CASTLE_CASTLERECHP					= 202003 ,
		HELP_CASTLE_CASTLESTUN					= 202004 ,
		HELP_CASTLE_CASTLEKNOCKBACK				= 202005 ,
		HELP_CASTLE_TOOLTIP						= 202006 ,
		HELP_MAGIC_TITLE						= 203000 ,
		HELP_MAGIC_SUBTITLE						= 203001 ,
		HELP_MAGIC_DAMAGE						= 203002 ,
		HELP_MAGIC_HEAL							= 203003 ,
		HELP_MAGIC_UNLIMITBULLET				= 203004 ,
		HELP_MAGIC_WEAPONCOOLTIME				= 203005 ,
		HELP_MAGIC_TOOLTIP						= 203006 ,
		HELP_ARMOR_TITLE						= 204000 ,
		HELP_ARMOR_SUBTITLE						= 204001 ,
		HELP_ARMOR_CASTLEHP						= 204002 ,
		HELP_ARMOR_CASTLERECHP					= 204003 ,
		HELP_ARMOR_GOLDBONUS					= 204004 ,
		HELP_ARMOR_BLOODSUCK					= 204005 ,
		HELP_ARMOR_INSTANCEDROP					= 204006 ,
		HELP_ARMOR_TOOLTIP						= 204007 ,
		HELP_INSTANCE_TITLE						= 205000 ,
		HELP_INSTANCE_SUBTITLE					= 205001 ,
		HELP_INSTANCE_HEAL						= 205002 ,
		HELP_INSTANCE_WEAPONCOOLTIME			= 205003 ,
		HELP_INSTANCE_WEAPONDAMAGEUP			= 205004 ,
		HELP_INSTANCE_RECBULLET					= 205005 ,
		HELP_INSTANCE_BLOODSUCK					= 205006 ,
		HELP_INSTANCE_TOOLTIP					= 205007 ,

		// TUTORIAL
		TUTORIAL_1_1							= 210000 ,
		TUTORIAL_1_2							= 210001 ,
		TUTORIAL_1_3							= 210002 ,
		TUTORIAL_2_1							= 210003 ,
		TUTORIAL_2_2							= 210004 ,
		TUTORIAL_2_3							= 210005 ,
		TUTORIAL_2_4							= 210006 ,
		TUTORIAL_2_5							= 210007 ,
		TUTORIAL_3_1							= 210008 ,
		TUTORIAL_3_2							= 210009 ,
		TUTORIAL_3_3							= 210010 ,
		TUTORIAL_1_4							= 210011 ,
		TUTORIAL_2_6							= 210012 ,
		TUTORIAL_3_4							= 210013 ,
		TUTORIAL_4_1							= 210014 ,
		TUTORIAL_4_2							= 210015 ,
		TUTORIAL_4_3							= 210016 ,
		TUTORIAL_4_4							= 210017 , 

		// UNLOCK INFORMATION
		UNLOCK_TITLE_STRING						= 215000,		// "정보"
		UNLOCK_MAGIC_ARROW_STRING				= 215001,
		UNLOCK_MAGIC_HEAL_STRING				= 215002,
		UNLOCK_MAGIC_BOMB_STRING				= 215003,
		UNLOCK_MAGIC_UNLIMITBULLET_STRING		= 215004,
		UNLOCK_MAGIC_WATERDRAGON_STRING			= 215005,
		UNLOCK_MAGIC_ATTACKSPEEDUP_STRING		= 215006,
		UNLOCK_MAGIC_FURYOFTHUNDER_STRING		= 215007,
		UNLOCK_MAGIC_METEOR_STRING				= 215008,

		// OPTION
		OPTION_TITLE_STRING						= 220000,		// "설정"
		OPTION_BGM_STRING						= 220001,
		OPTION_FX_STRING						= 220002,
		OPTION_VIBRATION_STRING					= 220003,
		OPTION_PUSH_STRING						= 220004,

		// CREDIT
		CREDIT_TITLE_STRING						= 230000,
		CREDIT_SUBTITLE_STRING					= 230001,
		CREDIT_DEVCORPERATION_STRING			= 230002,
		CREDIT_DEVHOMEPAGE_STRING				= 230003,
		CREDIT_PUBCORPERATION_STRING			= 230004,
		CREDIT_PUBHOMEPAGE_STRING				= 230005,
		CREDIT_INFORMATION1_STRING				= 230006,
		CREDIT_INFORMATION2_STRING				= 230007,
		CREDIT_CSCODE_STRING					= 230008,
		CREDIT_BUILD_VERSION					= 230009,
		CREDIT_COPYRIGHT_NOTICE					= 230010,

		// SHOP TIP
		SHOPTIP_WEAPONUNLOCK_STRING				= 240000,
		SHOPTIP_MAGICUNLOCK_STRING				= 240001,
		SHOPTIP_MAGICUSECOST_STRING				= 240002,
		SHOPTIP_CASTLE_STRING					= 240003, 	// 포션 화면 팁
		SHOPTIP_ARMOR_STRING					= 240004, 	// 아머 화면 팁
		SHOPTIP_MAGICTIP_STRING					= 240005,   // 마법 팁

		// IAP
		INAPP_GOLDBUY_STRING					= 250000,
		INAPP_STARBUY_STRING					= 250001,
		INAPP_FREEREFILL_STRING					= 250002,
		INAPP_GOLDTABTITLE_STRING				= 250003,
		INAPP_STARTABTITLE_STRING				= 250004,
		INAPP_COSTOFF_STRING					= 250005,

		// UpgradableType
		UPGRADABLETYPE_WEAPON_STRIKE_POWER						= 250006,
		UPGRADABLETYPE_WEAPON_CRITICAL_PROBABILITY				= 250007,
		UPGRADABLETYPE_WEAPON_MP_MAX_VALUE						= 250008,
		UPGRADABLETYPE_WEAPON_MP_RECOVERY_VALUE					= 250009,
		UPGRADABLETYPE_WEAPON_KNOCKBACK							= 250010,
		UPGRADABLETYPE_CONSUME_STRIKING_POWER					= 250011,
		
		UPGRADABLETYPE_CONSUME_CASTLE_HEALING					= 250012,
		UPGRADABLETYPE_CONSUME_WEAPON_COOLTIME					= 250013,
		UPGRADABLETYPE_CONSUME_WEAPON_INFINITE_MP_TIME			= 250014,
		UPGRADABLETYPE_CASTLE_HP_MAX							= 250015,
		UPGRADABLETYPE_CASTLE_HP_RECOVERY						= 250016,

		UPGRADABLETYPE_CASTLE_SYNCOPE							= 250017,
		UPGRADABLETYPE_CASTLE_KNOCKBACK							= 250018,
		UPGRADABLETYPE_ARMOR_CASTLE_HP_MAX						= 250019,
		UPGRADABLETYPE_ARMOR_CASTLE_HP_RECOVERY					= 250020,
		UPGRADABLETYPE_ARMOR_GOLD_BONUS							= 250021,

		UPGRADABLETYPE_ARMOR_MOB_HP_SUCK						= 250022,
		UPGRADABLETYPE_ARMOR_REWARD_DROP_PROBABILITY			= 250023,


		INAPP_KOREAMONEY_STRING									= 250024,
		
		LOADINGPAGE_RANDOMTIP_1_STRING							= 260000,
		LOADINGPAGE_RANDOMTIP_2_STRING							= 260001,
		LOADINGPAGE_RANDOMTIP_3_STRING							= 260002,
		LOADINGPAGE_RANDOMTIP_4_STRING							= 260003,
		LOADINGPAGE_RANDOMTIP_5_STRING							= 260004,
		LOADINGPAGE_RANDOMTIP_6_STRING							= 260005,
		LOADINGPAGE_RANDOMTIP_7_STRING							= 260006,
		LOADINGPAGE_RANDOMTIP_8_STRING							= 260007,
		LOADINGPAGE_RANDOMTIP_9_STRING							= 260008,
		LOADINGPAGE_RANDOMTIP_10_STRING							= 260009,

		DailyEvent_Notify_Title_NetworkConnectFail				= 270000,
		DailyEvent_Notify_Desc_NetworkConnectFail				= 270001,
		DailyEvent_Notify_Title_InvaildClientVersion			= 270002,
		DailyEvent_Notify_Desc_InvaildClientVersion				= 270003,
		DailyEvent_Notify_Title_NotExist						= 270004,
		DailyEvent_Notify_Desc_NotExist							= 270005,
		DailyEvent_Notify_Title_Normal							= 270006,
		DailyEvent_Notify_Desc_Normal							= 270007,
		DailyEvent_Main_Title									= 270008,
		DailyEvent_Main_SlotDate_01								= 270009,
		DailyEvent_Main_SlotDate_02								= 270010,
		DailyEvent_Main_SlotDate_03								= 270011,
		DailyEvent_Main_SlotDate_04								= 270012,
		DailyEvent_Main_SlotDate_05								= 270013,
		DailyEvent_Main_SlotDate_06								= 270014,
		DailyEvent_Main_SlotDate_07								= 270015,
		DailyEvent_Main_SlotValue_01							= 270016,
		DailyEvent_Main_SlotValue_02							= 270017,
		DailyEvent_Main_SlotValue_03							= 270018,
		DailyEvent_Main_SlotValue_04							= 270019,
		DailyEvent_Main_SlotValue_05							= 270020,
		DailyEvent_Main_SlotValue_06							= 270021,
		DailyEvent_Main_SlotValue_07							= 270022,
		DailyEvent_Main_SlotSelectorTtile						= 270023,
		DailyEvent_Main_SpeechBubble							= 270024,
		DailyEvent_Main_RemainTime								= 270025,
		DailyEvent_Reward_Title									= 270026,
		DailyEvent_Reward_GoldMsg								= 270027,
		DailyEvent_Reward_CashMsg								= 270028,

		DailyEvent_Notify_Title_Loding							= 270029,
		DailyEvent_Notify_Desc_Loding							= 270030,
		DailyEvent_Notify_Title_FullExist						= 270031,		
		DailyEvent_Notify_Desc_FullExist						= 270032,

		// UpgradableType Print String
		UPGRADABLE_TYPE_PRINT_WEAPON_STRIKE_POWER				= 280000,
		UPGRADABLE_TYPE_PRINT_WEAPON_CRITICAL_PROBABILITY		= 280001,
		UPGRADABLE_TYPE_PRINT_WEAPON_MP_MAX_VALUE				= 280002,
		UPGRADABLE_TYPE_PRINT_WEAPON_MP_RECOVERY_VALUE			= 280003,
		UPGRADABLE_TYPE_PRINT_WEAPON_KNOCKBACK					= 280004,
		UPGRADABLE_TYPE_PRINT_CONSUME_STRIKING_POWER			= 280005,

		UPGRADABLE_TYPE_PRINT_CONSUME_CASTLE_HEALING			= 280006,
		UPGRADABLE_TYPE_PRINT_CONSUME_WEAPON_COOLTIME			= 280007,
		UPGRADABLE_TYPE_PRINT_CONSUME_WEAPON_INFINITE_MP_TIME	= 280008,
		UPGRADABLE_TYPE_PRINT_CASTLE_HP_MAX						= 280009,
		UPGRADABLE_TYPE_PRINT_CASTLE_HP_RECOVERY				= 280010,

		UPGRADABLE_TYPE_PRINT_CASTLE_SYNCOPE					= 280011,
		UPGRADABLE_TYPE_PRINT_CASTLE_KNOCKBACK					= 280012,
		UPGRADABLE_TYPE_PRINT_ARMOR_CASTLE_HP_MAX				= 280013,
		UPGRADABLE_TYPE_PRINT_ARMOR_CASTLE_HP_RECOVERY			= 280014,
		UPGRADABLE_TYPE_PRINT_ARMOR_GOLD_BONUS					= 280015,

		UPGRADABLE_TYPE_PRINT_ARMOR_MOB_HP_SUCK					= 280016,
		UPGRADABLE_TYPE_PRINT_ARMOR_REWARD_DROP_PROBABILITY		= 280017,

		ITEMINFO_NAME_4006   = 290000 ,

		GUI_TITLESKIP_STRING = 300000 ,

		// CharacterType Bonus Print String
		CHARACTER_TYPE_PRINT_GOLD_BONUS							= 310000,
		CHARACTER_TYPE_PRINT_CASTLE_HP_MAX						= 310001,
		CHARACTER_TYPE_PRINT_CASTLE_HP_RECOVERY					= 310002,
		CHARACTER_TYPE_PRINT_REWARD_DROP_PROBABILITY			= 310003,
		CHARACTER_TYPE_PRINT_MOB_HP_SUCK						= 310004,


		/// <summary>
		/// Count takes the next implicit value after 310004, so it equals 310005. It is not the
		/// number of members, because the values leave gaps between the groups.
		/// </summary>
		Count
	}
	
	// xml을 로딩한 string table 싱글턴
	public static StringTable _instance ;	

	/// <summary>
	/// XML asset that Refresh parses. It must be assigned and non-empty before any GetItem call or
	/// editor redraw, because Refresh dereferences it and drops its first character.
	/// </summary>
	public TextAsset _stringTableText = null;
	/// <summary>
	/// When true, Awake overwrites _defaultLangId from the device language, which replaces whatever
	/// was set in the inspector.
	/// </summary>
	public bool _mobileAutoDetectLangId = true;
	/// <summary>
	/// Language loaded by GetItem on first use and by OnDrawGizmos in the editor. Awake may replace
	/// it before it is used.
	/// </summary>
	public LangId _defaultLangId = LangId.en_US;

	/// <summary>
	/// Holds the strings for the single language last passed to Refresh. Refresh clears it and
	/// rebuilds it in full.
	/// </summary>
	protected Dictionary<StringId, string> _items = new Dictionary<StringId, string>();
	/// <summary>
	/// Starts at LangId.Count as the "not loaded" marker that GetItem checks. Refresh sets it to
	/// the requested language.
	/// </summary>
	protected LangId _currLangId = LangId.Count;

	/// <summary>
	/// Unity creates MonoBehaviour instances itself, so this constructor does no setup. All
	/// initialization happens in Awake or on first use.
	/// </summary>
	public StringTable()
	{
	}

	/// 스트링 테이블을 다시 읽는다.
	public void Refresh(LangId langId)
	{
		// The language is stored before parsing because ParserItem reads _currLangId to choose
		// each Item's text. Reversing the order would fill the table with the previous language.
		_currLangId = langId;
		// Without this clear, entries from the earlier language would remain, and the Add calls in
		// ParserItem would meet keys that are already present.
		_items.Clear();

		// The first character of the asset text is removed before the XML reader sees it. On an
		// empty asset, Substring(1) throws ArgumentOutOfRangeException.
		using (StringReader sr = new StringReader(_stringTableText.text.Substring(1))) {
			using (XmlReader reader = XmlReader.Create(sr)) {
				// ParserItem reads forward until it reaches the matching Item end tag. This loop
				// then continues after that tag, so the Item elements are handled one after
				// another in document order.
				while (reader.Read()) {
					switch (reader.NodeType) {
					case XmlNodeType.Element:
						if ("Item" == reader.Name) {
							ParserItem(reader);
						}
						break;
					}
				}
			}
		}
	}
	
	private void ParserItem(XmlReader reader) 
	{
		// The reader is positioned on an Item start tag. An attribute value that names no StringId
		// member makes Enum.Parse throw, which stops the whole Refresh.
		string stringId = reader.GetAttribute("StringId");
		StringId key = (StringId)System.Enum.Parse(typeof(StringId), stringId);
		// Collects every SubItem text of this one Item, keyed by its LangId string, so the
		// language can be chosen only once the Item's end tag is reached.
		Dictionary<string, string> items = new Dictionary<string, string>();
		// Holds the LangId of the SubItem opened most recently, so each text node is filed under
		// the SubItem that encloses it. Text that comes before any SubItem is filed under the
		// empty key.
		string langId = string.Empty;
		// This reads the same reader that Refresh is using, so the outer loop resumes after the
		// nodes consumed here.
		while (reader.Read()) {
			switch (reader.NodeType) {
			case XmlNodeType.Element:
				if ("SubItem" == reader.Name) {
					langId = reader.GetAttribute("LangId");
				}
				break;

			// Only nodes of type Text are collected. Whitespace between tags arrives as a separate
			// Whitespace node type, and CDATA sections arrive as the CDATA node type, so neither
			// is collected.
			case XmlNodeType.Text:
				items.Add(langId, reader.Value);
				break;

			// Only the end of the Item element finishes the entry. End tags of SubItem fall
			// through to the break and reading continues.
			case XmlNodeType.EndElement:
				if ("Item" == reader.Name) {
					string value = string.Empty;

					// The current language wins. For example, if _currLangId is ko_KR and the Item
					// holds SubItems for en_US "A" and ko_KR "B", "B" is stored. With fr_FR and no
					// fr_FR SubItem, the empty-key text is used if there is one, and otherwise an
					// empty string is stored.
					if (items.TryGetValue(_currLangId.ToString(), out value)) {
						string dupValue ;
						// In this branch, a StringId that was already loaded is logged and the
						// first value is kept, rather than throwing.
						if (_items.TryGetValue(key, out dupValue))
						{
							// 문자열 키의 중복 검사
							Debug.Log("Key 충돌 key=" + key);
						} else  {
							// 로컬 언어로 채운다.
							_items.Add(key, value);
						}
					}
					else if (items.TryGetValue(string.Empty, out value)) {
						// global 언어로 채운다.
						_items.Add(key, value);
					}
					else {
						// no data
						_items.Add(key, string.Empty);
					}
					// Returning here leaves the reader on the Item end tag, so the next Read in
					// Refresh moves on to the following element.
					return;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Returns the text for stringId in the loaded language, loading _defaultLangId first if
	/// nothing has been loaded yet.
	/// </summary>
	public string GetItem(StringId stringId)
	{
		// This lazy load only runs while _currLangId is still Count. Any later change of language
		// has to go through an explicit Refresh call, except in the editor.
		if (_currLangId == LangId.Count) {
			Refresh(_defaultLangId);
		}

		string item ;
		// A lookup of Null, Count or any id missing from the XML fails here.
		if (_items.TryGetValue(stringId, out item)) {
			return item;
		}

		// A missing id returns this marker rather than throwing. An id that is present but has no
		// usable text returns an empty string instead.
		return "[ERROR]";
	}	

	/// <summary>
	/// Sets the shared instance and chooses the default language, but does not load the table.
	/// Loading waits for the first GetItem call.
	/// </summary>
	void Awake()
	{
		// The most recently awakened component replaces any earlier value in the static field.
		_instance = this;
		if (_mobileAutoDetectLangId)
		{
			// Known system languages map directly to a LangId. This switch never yields es_ES, so
			// that language is only used if it is passed to Refresh directly or set in the
			// inspector with auto-detect turned off.
			switch (Application.systemLanguage)
			{
				case SystemLanguage.Korean:
					_defaultLangId = LangId.ko_KR;
					break;			
				case SystemLanguage.ChineseSimplified:
					_defaultLangId = LangId.zh_CN;
					break;			
				case SystemLanguage.German:
					_defaultLangId = LangId.de_DE;
					break;			
				case SystemLanguage.French:
					_defaultLangId = LangId.fr_FR;
				// The break sits at a different indent from the others, but it still ends the
				// French case.
				break;			
				case SystemLanguage.Japanese:
					_defaultLangId = LangId.ja_JP;
					break;

				default:
					// Languages not listed above fall back to the string value checked below. That
					// value stays empty unless the setting at this path is true, and an empty
					// string leads to en_US.
					string deviceLanguage = string.Empty;
					if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
						deviceLanguage = UnityToAndroid.getLanguage();
					// zh-Hans : 중국 본토
					// zh-Hant : 홍콩, 마카오, 대만
					if(deviceLanguage == "zh-Hans") { _defaultLangId = LangId.zh_CN; }
					else if(deviceLanguage == "zh-Hant") { _defaultLangId = LangId.zh_TW; }
					else _defaultLangId = LangId.en_US;
					// Only the exact strings "zh-Hans" and "zh-Hant" change the result; any other
					// value gives en_US.
					break;				
			}
		}
	}

	
	/// <summary>
	/// Runs while the editor draws the scene view, which lets the table follow inspector edits
	/// without entering play mode.
	/// </summary>
	void OnDrawGizmos()
	{
		// 플레이 중이면 아무것도 안함
		if (Application.isPlaying)
			return;

		// 에디터 모드로 돌아왔을 때 다시 등록
		_instance = this;
		
		// string table 언어가 변경됐으면 다시 읽는다.
		if (_currLangId != _defaultLangId)
		{
			// This also runs on the first draw, because _currLangId starts at Count and so never
			// equals a real language. Changing _defaultLangId in the inspector reloads the table
			// on the next draw.
			Refresh(_defaultLangId);
		}

	}
}
