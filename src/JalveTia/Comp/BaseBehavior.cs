/*
 * Runs setup in two phases, the first from Awake and the second from Start, then passes each
 * Update to OnUpdate. Other code can call DoInit early, and the recorded state keeps each phase
 * from running twice.
 */
namespace JalveTia.Comp {
    //========================================

    /// <summary>
    /// 分阶段初始化的Behavior：Awake完成第一阶段，Start完成第二阶段，每帧调用OnUpdate
    /// </summary>
    public abstract class BaseBehavior : AbstractBehavior {
        //-------------------------------------------------------
        /// <summary>
        /// 执行尚未执行的初始化阶段，按顺序直到target
        /// </summary>
        public void DoInit(InitState target) {
            // These checks rely on the InitState order NothingInited < FirstInited < SecondInited.
            // The state is set before each hook runs. For example, DoInit(SecondInited) called
            // before Awake runs both hooks, and the later Awake and Start then do nothing.
            if (m_initState < InitState.FirstInited && target >= InitState.FirstInited) {
                m_initState = InitState.FirstInited;
                OnInitFirst();
            }
            if (m_initState < InitState.SecondInited && target >= InitState.SecondInited) {
                m_initState = InitState.SecondInited;
                OnInitSecond();
            }
        }

        protected override void Awake() {
            DoInit(InitState.FirstInited);
        }

        protected override void Start() {
            DoInit(InitState.SecondInited);
        }

        protected override void Update() {
            OnUpdate();
        }

        protected virtual void OnInitFirst() { }

        protected virtual void OnInitSecond() { }

        protected virtual void OnUpdate() { }
        //-------------------------------------------------------
        private InitState m_initState = InitState.NothingInited;
        //-------------------------------------------------------
    }

    //========================================
}
