/// <summary>
/// Lists the kinds of iTween action an FSM can select, from all to look.
/// </summary>
public enum iTweenFSMType{
    all,move,rotate,scale,shake,
    position,
    value,
    look
}
