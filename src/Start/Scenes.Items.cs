/*
 * The items that GameManager loads (Resources "Iteminfo/<id>"; the prefab's name is the item id) and the
 * armor textures: the fewest that let each shop action run with more than one item of a category.
 * Weapons: 1001 gun (owned, slot 1), 1002 three arrows (the stage 2 tutorial's), 1003 piercing gun (cash,
 * after 1002), 1004 gun (gold). Castle 2001 (three steps). Magic: 3001 bomb (stage 2), 3002 heal (stage 3),
 * each exclusive of the other. Armors: 4001 (owned, worn), 4002 (gold), 4003 (gold, more than a new user has).
 */
using System;
using UnityEngine;

public static partial class Scenes
{
    const UpgradableValue.PriceType ByGold = UpgradableValue.PriceType.GOLD;
    const UpgradableValue.PriceType ByCash = UpgradableValue.PriceType.CASH;

    static void RegisterItems()
    {
        Item(1001, 0, 0, go => WeaponItem<LauncherComGun>(go, 5f));
        Item(1002, 600, 0, go =>
        {
            WeaponItem<LauncherComProjectile>(go, 3f, "multiple", "fire");
            go.AddComponent<SpecialAttackComBurn>();
        });
        Item(1003, 0, 5, go =>
        {
            go.GetComponent<Iteminfo>()._requiredItemId = 1002;
            foreach (LauncherComGun gun in WeaponItem<LauncherComGun>(go, 8f, "pierce"))
                gun._pierce = true;
        });
        Item(1004, 300, 0, go => WeaponItem<LauncherComGun>(go, 6f));

        Item(2001, 0, 0, go =>
        {
            IteminfoComCastle castle = go.AddComponent<IteminfoComCastle>();
            castle._hpMax = CastleValue(1000f, 100f);
            castle._hpRecovery = CastleValue(1f, 0.5f);
            castle._syncope = CastleValue(1f, 0.1f);
            castle._knockback = CastleValue(1f, 0.1f);
            castle._castleSteps = new IteminfoComCastle.CastleStep[]
            {
                new IteminfoComCastle.CastleStep { _beginLevel = 1, _iconName = "CastleWood1", _layers = new int[] { 1 }, _castleStepName = StringTable.StringId.CASTLEWOOD_1 },
                new IteminfoComCastle.CastleStep { _beginLevel = 3, _iconName = "CastleWood2", _layers = new int[] { 1 }, _castleStepName = StringTable.StringId.CASTLEWOOD_2 },
                new IteminfoComCastle.CastleStep { _beginLevel = 6, _iconName = "CastleWood3", _layers = new int[] { 1 }, _castleStepName = StringTable.StringId.CASTLEWOOD_3 },
            };
        });

        Item(3001, 0, 0, go =>
        {
            MagicItem(go, 2, ConsumeValue(20f, 5f, 5), ConsumeValue(0f, 0f, 0), 3002, "bomb");
            go.AddComponent<SpecialAttackComFreeze>()._defaultDuration = 2f;
        });
        Item(3002, 0, 0, go => MagicItem(go, 3, ConsumeValue(0f, 0f, 0), ConsumeValue(200f, 50f, 5), 3001, "heal"));

        Item(4001, 0, 0, go => ArmorItem(go, 100f));
        Item(4002, 600, 0, go => ArmorItem(go, 200f));
        Item(4003, 1500, 0, go => ArmorItem(go, 400f));
    }

    static void Item(int id, int gold, int cash, Action<GameObject> build)
    {
        Resources.Register("Iteminfo/" + id, Runtime.BuildPrefab(() =>
        {
            GameObject go = new GameObject(id.ToString());
            Iteminfo item = go.AddComponent<Iteminfo>();
            item._goldPrice = gold;
            item._cashPrice = cash;
            build(go);
            return go;
        }));
    }

    // A weapon with its normal and super (critical) launcher as active children; its critical probability
    // is upgraded for cash, the rest for gold.
    static T[] WeaponItem<T>(GameObject go, float strikePower, params string[] attributes) where T : Component
    {
        IteminfoComWeapon weapon = go.AddComponent<IteminfoComWeapon>();
        weapon._strikePower = WeaponValue(strikePower, 1f, ByGold, 100f);
        weapon._strikePowerRandomFactor = 0.1f;
        weapon._criticalProbability = WeaponValue(0.1f, 0.02f, ByCash, 2f);
        weapon._mpMaxValue = WeaponValue(30f, 5f, ByGold, 80f);
        weapon._mpRecoveryValue = WeaponValue(0f, 0.5f, ByGold, 80f);
        weapon._knockback = WeaponValue(0.5f, 0.1f, ByGold, 50f);
        weapon._coolTime = 0.3f;
        weapon._requiredMp = 1f;
        weapon._shotAngleMin = 10f;
        weapon._shotAngleMax = 170f;
        weapon._shotCameraShake = new GameCameraShakeArgs();
        weapon._normalDamageCameraShake = new GameCameraShakeArgs();
        weapon._criticalDamageCameraShake = new GameCameraShakeArgs();
        weapon._mobDeathCameraShake = new GameCameraShakeArgs();
        weapon._attributeIconNames = attributes;
        T[] launchers = { Add<T>("NormalLauncher", go.transform), Add<T>("SuperLauncher", go.transform) };
        weapon._normalLauncher = launchers[0].gameObject;
        weapon._superLauncher = launchers[1].gameObject;
        foreach (T launcher in launchers)
        {
            LauncherComGun gun = launcher as LauncherComGun;
            LauncherComProjectile projectile = launcher as LauncherComProjectile;
            if (null != gun)
                gun._range = 60f;
            if (null != projectile)
            {
                projectile.projectileCount = 3;
                projectile.angleError = 10f;
                projectile._projectilePrefab = ProjectilePrefab();
            }
        }
        return launchers;
    }

    static WeaponUpgradableValue WeaponValue(float baseValue, float factor, UpgradableValue.PriceType priceType, float price)
    {
        return new WeaponUpgradableValue { _baseValue = baseValue, _upgradeValueFactor1 = factor, _upgradeLevelLimit = 5, _priceType = priceType, _weaponPriceFactor1 = price, _weaponPriceFactor2 = 1.5f };
    }

    static CastleUpgradableValue CastleValue(float baseValue, float factor)
    {
        return new CastleUpgradableValue { _baseValue = baseValue, _upgradeValueFactor1 = factor, _castlePriceMin = 100f, _castlePriceFactor = 3f };
    }

    // A magic item, unlocked at its stage; values with limit 0 show no upgrade row.
    static void MagicItem(GameObject go, int stage, ConsumeUpgradableValue strikingPower, ConsumeUpgradableValue castleHealing, int exclusiveId, string attribute)
    {
        go.GetComponent<Iteminfo>()._requiredStageindex = stage;
        IteminfoComConsume consume = go.AddComponent<IteminfoComConsume>();
        consume._strikingPower = strikingPower;
        consume._castleHealing = castleHealing;
        consume._weaponCooltime = ConsumeValue(0f, 0f, 0);
        consume._weaponInfiniteMpTime = ConsumeValue(0f, 0f, 0);
        consume._coolTime = 5f;
        consume._abilityApplyTime = 0.5f;
        consume._exclusiveItemIDs = new int[] { exclusiveId };
        consume._attributeIconNames = new string[] { attribute };
    }

    static ConsumeUpgradableValue ConsumeValue(float baseValue, float factor, int limit)
    {
        return new ConsumeUpgradableValue { _baseValue = baseValue, _upgradeValueFactor1 = factor, _upgradeLevelLimit = limit, _consumePriceFactor1 = 50f, _consumePriceFactor2 = 1.5f };
    }

    // An armor and its texture (blank art) under "Armor/<id>".
    static void ArmorItem(GameObject go, float castleHpMax)
    {
        IteminfoComArmor armor = go.AddComponent<IteminfoComArmor>();
        armor._castleHpMax = ArmorValue(castleHpMax, 20f);
        armor._castleHpRecovery = ArmorValue(0.5f, 0.1f);
        armor._goldBonus = ArmorValue(0.05f, 0.01f);
        armor._mobHpSuck = ArmorValue(0.01f, 0.005f);
        armor._rewardDropProbability = ArmorValue(1f, 0.5f);
        armor._texture = "Armor/" + go.name;
        Resources.Register(armor._texture, new Texture2D(new byte[0]));
    }

    static ArmorUpgradableValue ArmorValue(float baseValue, float factor)
    {
        return new ArmorUpgradableValue { _baseValue = baseValue, _upgradeValueFactor1 = factor, _upgradeLevelLimit = 5, _armorPriceFactor = 200f };
    }
}
