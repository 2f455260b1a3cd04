// Stand-in for the Anti-Cheat Toolkit's obscured types (CodeStage.AntiCheat.ObscuredTypes). Nothing is encrypted:
// ObscuredInt and ObscuredBool keep a decoy copy beside the value, and a read that finds the decoy changed from
// outside (a memory editor's doing) reports it to ObscuredCheatingDetector and returns the kept value.
using CodeStage.AntiCheat.Detectors;

namespace CodeStage.AntiCheat.ObscuredTypes
{
  public sealed class ObscuredString
  {
    private readonly string value;

    private ObscuredString(string value) { this.value = value; }

    public static implicit operator ObscuredString(string value) => value == null ? null : new ObscuredString(value);
    public static implicit operator string(ObscuredString value) => value?.value;
    public override string ToString() => value;
  }

  public struct ObscuredInt
  {
    private int value, decoy;

    public static implicit operator ObscuredInt(int value) => new ObscuredInt { value = value, decoy = value };
    public static implicit operator int(ObscuredInt o) => ObscuredCheatingDetector.Check(o.value, o.decoy);
    public override string ToString() => ((int)this).ToString();
  }

  public struct ObscuredBool
  {
    private bool value, decoy;

    public static implicit operator ObscuredBool(bool value) => new ObscuredBool { value = value, decoy = value };
    public static implicit operator bool(ObscuredBool o) => ObscuredCheatingDetector.Check(o.value, o.decoy);
    public override string ToString() => ((bool)this).ToString();
  }
}
