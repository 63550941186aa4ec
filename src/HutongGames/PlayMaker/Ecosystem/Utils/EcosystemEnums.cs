/*
 * Declares the options for choosing which camera, owner, event target, FSM or FSM variable source
 * an action uses, and which variable type it accepts.
 */
namespace HutongGames.PlayMaker.Ecosystem.Utils
{
    public enum CameraSelectionOptions
    {
        MainCamera,
        Owner,
        SpecifyGameObject
    }

    public enum OwnerSelectionOptions
    {
        Owner,
        SpecifyGameObject
    }

    public enum ProxyEventTarget
    {
        Owner,
        GameObject,
        BroadCastAll,
        FsmComponent
    }

    public enum ProxyFsmTarget
    {
        Owner,
        GameObject,
        FsmComponent
    }

    public enum ProxyFsmVariableTarget
    {
        Owner,
        GameObject,
        GlobalVariable,
        FsmComponent
    }

    public enum VariableSelectionChoice
    {
        /// <summary>
        /// Any is the first member, so it is the default value (0) of a VariableSelectionChoice
        /// field.
        /// </summary>
        Any,
        Float,
        Int,
        Bool,
        GameObject,
        String,
        Vector2,
        Vector3,
        Color,
        Rect,
        Material,
        Texture,
        Quaternion,
        Object,
        Array,
        Enum
    }
}
