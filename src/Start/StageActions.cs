/*
 * The plain PlayMaker actions of the stage prefabs' graphs (Scenes.Stage builds the graphs): mobs walk by
 * their move speed, attack the castle at their attack position and times, take knockback, and are despawned
 * after death; the boss leaves its entrance state and ends the boss stage when it dies; projectiles fly;
 * effects and drops wait and despawn; the result shows its values. Variables are the FSM's named ones.
 */
using UnityEngine;

namespace HutongGames.PlayMaker.Actions
{
    // Moves the mob by its move speed (Mob.Update computes it each frame); Mob_arrive at its attack position.
    public class MobMove : FsmStateAction
    {
        public FsmGameObject _mob = new FsmGameObject { Name = "Mob_mob" };
        public FsmVector3 _speed = new FsmVector3 { Name = "Mob_move_speed" };
        public FsmFloat _attackPositionX = new FsmFloat { Name = "Mob_attack_position_x" };

        public override void OnUpdate()
        {
            Transform t = _mob.Value.transform;
            t.position += _speed.Value * Time.deltaTime;
            if (t.position.x <= _attackPositionX.Value)
                Fsm.Event("Mob_arrive");
        }
    }

    // Attacks the castle (Mob.OnAttack) after the first attack time, then every second attack time.
    public class MobAttack : FsmStateAction
    {
        public FsmGameObject _mob = new FsmGameObject { Name = "Mob_mob" };
        public FsmFloat _time1 = new FsmFloat { Name = "Mob_attack_time1" };
        public FsmFloat _time2 = new FsmFloat { Name = "Mob_attack_time2" };
        float _elapsed;
        float _next;

        public override void OnEnter()
        {
            _elapsed = 0f;
            _next = _time1.Value;
        }

        public override void OnUpdate()
        {
            _elapsed += Time.deltaTime;
            if (_elapsed < _next)
                return;
            _next += _time2.Value;
            _mob.Value.SendMessage("OnAttack");
        }
    }

    // Pushes the mob back by its knockback.
    public class MobKnockback : FsmStateAction
    {
        public FsmGameObject _mob = new FsmGameObject { Name = "Mob_mob" };
        public FsmFloat _knockback = new FsmFloat { Name = "Mob_knockback_speed" };

        public override void OnEnter()
        {
            Transform t = _mob.Value.transform;
            t.position += new Vector3(_knockback.Value, 0f, 0f);
            Finish();
        }
    }

    // The boss's entrance is over: it can be damaged.
    public class BossReady : FsmStateAction
    {
        public FsmGameObject _mob = new FsmGameObject { Name = "Mob_mob" };

        public override void OnEnter()
        {
            _mob.Value.GetComponent<Mob>().sceneStatus = false;
            Finish();
        }
    }

    // The boss is dead: the boss stage is won (unless the castle fell meanwhile).
    public class BossVictory : FsmStateAction
    {
        public override void OnEnter()
        {
            if (Stage.StageState.Boss == Stage._instance.curStageState)
                Stage._instance.OnVictoryStart();
            Finish();
        }
    }

    // Waits game time, then finishes or, with an event name, sends it.
    public class Wait : FsmStateAction
    {
        public float _seconds;
        public string _event;
        float _elapsed;

        public override void OnEnter()
        {
            _elapsed = 0f;
        }

        public override void OnUpdate()
        {
            _elapsed += Time.deltaTime;
            if (_elapsed < _seconds)
                return;
            if (null == _event)
                Finish();
            else
                Fsm.Event(_event);
        }
    }

    // Despawns the target (else the FSM's own object) from the named pool, or from CustomPoolManager when none.
    public class Despawn : FsmStateAction
    {
        public string _pool = string.Empty;
        public FsmGameObject _target;

        public override void OnEnter()
        {
            GameObject go = null == _target ? Fsm.Owner.gameObject : _target.Value;
            Finish();
            if (0 == _pool.Length)
                CustomPoolManager.Despawn(go);
            else
                PoolManager.Pools[_pool].Despawn(go.transform);
        }
    }

    // Moves the FSM's object along its own x axis.
    public class MoveForward : FsmStateAction
    {
        public float _speed;

        public override void OnUpdate()
        {
            Transform t = Fsm.Owner.transform;
            t.position += t.rotation * new Vector3(_speed * Time.deltaTime, 0f, 0f);
        }
    }

    // Shows the result's values (GameResultUIGroup sets them) in its texts.
    public class ShowResult : FsmStateAction
    {
        public FsmInt _jewel = new FsmInt { Name = "GameResultUIGroup_jewel" };
        public FsmInt _chp = new FsmInt { Name = "GameResultUIGroup_chp" };
        public FsmInt _acu = new FsmInt { Name = "GameResultUIGroup_acu" };
        public FsmString _chpRank = new FsmString { Name = "GameResultUIGroup_chp_rank" };
        public FsmString _acuRank = new FsmString { Name = "GameResultUIGroup_acu_rank" };

        public override void OnUpdate()
        {
            Show("ResultJewel", _jewel.Value);
            Show("ResultChp", _chp.Value);
            Show("ResultAcu", _acu.Value);
            Show("ResultChpRank", _chpRank.Value);
            Show("ResultAcuRank", _acuRank.Value);
        }

        void Show(string childName, object value)
        {
            Fsm.Owner.transform.Find(childName).GetComponent<SpriteTextHelper>().Refresh(value);
        }
    }
}
