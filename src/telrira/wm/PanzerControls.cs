using UnityEngine.InputSystem;

namespace telrira.wm
{
    /// <summary>
    /// Input actions of the world map, in the shape Unity generates from the PanzerControls asset:
    /// one map, Worldmap, with Move (a 1-D axis: right +1, left -1), Confirm and Return (buttons).
    /// </summary>
    public class PanzerControls
    {
        private readonly InputAction m_Worldmap_Move = new InputAction("Move");
        private readonly InputAction m_Worldmap_Confirm = new InputAction("Confirm");
        private readonly InputAction m_Worldmap_Return = new InputAction("Return");

        public WorldmapActions Worldmap => new WorldmapActions(this);

        public struct WorldmapActions
        {
            private readonly PanzerControls m_Wrapper;

            public WorldmapActions(PanzerControls wrapper) { m_Wrapper = wrapper; }

            public InputAction Move => m_Wrapper.m_Worldmap_Move;
            public InputAction Confirm => m_Wrapper.m_Worldmap_Confirm;
            public InputAction Return => m_Wrapper.m_Worldmap_Return;

            public void Enable()
            {
                Move.Enable();
                Confirm.Enable();
                Return.Enable();
            }

            public void Disable()
            {
                Move.Disable();
                Confirm.Disable();
                Return.Disable();
            }
        }

        public void Enable()
        {
            Worldmap.Enable();
        }

        public void Disable()
        {
            Worldmap.Disable();
        }
    }
}
