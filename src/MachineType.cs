/// <summary>
/// One value per machine class.
/// </summary>
public enum MachineType
{
    CuttTable,
    Parrilla,
    IceCreamMachine,
    CupColaMachine
}
