/// <summary>
/// Something that drops coin, energy and source pick-ups when it dies.
/// </summary>
public interface IDeadAction
{
    void Dead(int coinNum, int enegyNum, int sourceNum);
}
