/*
 * On start, plays the animation named after the default language id, such as "ko_KR", on every
 * PackedSprite in this object and its children. Every switch branch uses the enum's ToString, so
 * the key is always the enum name.
 */
using UnityEngine;

public class BIPackedSpriteHelper : MonoBehaviour {
    void Start() {
        string key = null;

        switch(StringTable._instance._defaultLangId) {
        case StringTable.LangId.ko_KR:
        case StringTable.LangId.ja_JP:
            key = StringTable._instance._defaultLangId.ToString();
            break;
        case StringTable.LangId.en_US:
        default:
            key = StringTable._instance._defaultLangId.ToString();
            break;
        }

        PackedSprite[] packedSprites = this.GetComponentsInChildren<PackedSprite>();
        foreach (PackedSprite ps in packedSprites) {
            ps.DoAnim(key);
        }
    }
}
