/// <summary>
/// Shop entry for one ball: its id, its price and an ownership state that Model persists.
/// </summary>
[System.Serializable]
public class BallsProps {
    public enum BallState { NONE, BOUGHT, SELECTED }

    public string nameid;
    public int cost;
    public BallState state;
}
