/*
 * Data classes shaped like table rows: cSYS_PROCDAT carries one text field and cSYS_KEYTEXT a key
 * with its text. Each empty subclass below inherits that pair, so every code table gets a type of
 * its own. cPOS_passwd declares no members.
 */
namespace dblib
{
    /// <summary>
    /// 使用者密碼
    /// </summary>
    public class cPOS_passwd
    {
    }

    /// <summary>
    /// 程式資料 (SYS_PROCDAT)
    /// </summary>
    public class cSYS_PROCDAT
    {
        public string PROC_TEXT { get; set; }
    }

    /// <summary>
    /// 代碼與說明: 各代碼類別以其資料表命名 (類別名稱去掉開頭的 c)
    /// </summary>
    public class cSYS_KEYTEXT
    {
        public string KEY_ID { get; set; }
        public string KEY_TEXT { get; set; }
    }

    public class cSYS_STORETYPE : cSYS_KEYTEXT { }
    public class cSYS_STOREFG_AREABASE : cSYS_KEYTEXT { }
    public class cSYS_STOREID_DEP : cSYS_KEYTEXT { }
    public class cSYS_STOREFG_STORE : cSYS_KEYTEXT { }
    public class cSYS_STOREFG_ORD : cSYS_KEYTEXT { }
    public class cSYS_STOREFG_TAXSTORE : cSYS_KEYTEXT { }
    public class cSYS_STOREFG_DISTYPE : cSYS_KEYTEXT { }
    public class cSYS_STOREFG_TFMINV : cSYS_KEYTEXT { }
}
