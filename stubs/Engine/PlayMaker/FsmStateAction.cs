// Stand-in for PlayMaker's FsmStateAction: an action of a state, entered with the state, updated each frame until it calls Finish.
namespace HutongGames.PlayMaker
{
    public abstract class FsmStateAction
    {
        public Fsm Fsm { get; internal set; }
        public bool Finished { get; internal set; }

        public virtual void Reset() { }
        public virtual void OnEnter() { }
        public virtual void OnUpdate() { }

        public void Finish()
        {
            Finished = true;
        }

        internal FsmStateAction Copy()
        {
            return (FsmStateAction)MemberwiseClone();
        }
    }
}
