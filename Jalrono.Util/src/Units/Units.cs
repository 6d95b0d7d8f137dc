/*
 * Four unit enums for length, pressure, temperature and weight, where each member carries a short
 * symbol (Display), a long name (Description), a grouping (Category) and a conversion string
 * (Formula). In each enum one member has the formula "1.000000000 /": ft, psi, F and lb. Read as
 * '|'-separated steps, each an operand then an operator applied left to right to the running
 * value, every other formula turns a quantity in its unit into that reference unit. For example, 1
 * yd under "0.3333333333 /" gives 1 / 0.3333333333 ≈ 3 ft.
 */
using System.ComponentModel;

namespace Jalrono.Util.Units {
#pragma warning disable 1591
  /// <summary>
  /// Explicit numbers fix each member's integer value, so reordering the source lines changes
  /// nothing, but renumbering changes which unit an already stored integer means. Each factor is
  /// how many of that unit make one foot, so dividing by it yields feet.
  /// </summary>
  public enum eLengthUnit {
    #region Yd

    [Display( "yd" )]
    [Description( "Yard (yd)" )]
    [Category( "Imperial" )]
    [Formula( "0.3333333333 /" )]
    yd = 0,

    #endregion Yd

    #region mi

    /// <summary>
    /// 0.0001893939394 is 1/5280, so dividing by it multiplies by 5280: 2 mi becomes 10560 ft.
    /// </summary>
    [Description( "Mile (mi)" )]
    [Category( "Imperial" )]
    [Formula( "0.0001893939394 /" )]
    [Display( "mi" )]
    mi = 1,

    #endregion mi

    #region ft

    /// <summary>
    /// Reference unit for lengths: dividing by 1 leaves the value unchanged, and it is member 2,
    /// not 0.
    /// </summary>
    [Category( "Imperial" )]
    [Formula( "1.000000000 /" )]
    [Description( "Foot (ft)" )]
    [Display( "ft" )]
    ft = 2,

    #endregion ft

    #region fur

    /// <summary>
    /// 0.001515151515 is 1/660, so 1 fur / 0.001515151515 ≈ 660 ft.
    /// </summary>
    [Category( "Imperial" )]
    [Formula( "0.001515151515 /" )]
    [Description( "Furlong (fur)" )]
    [Display( "fur" )]
    fur = 3,

    #endregion fur

    #region in

    [Formula( "12.00000000 /" )]
    [Category( "Imperial" )]
    [Description( "Inch (in)" )]
    [Display( "in" )]
    @in = 4,

    #endregion in

    #region m

    [Description( "Meter (m)" )]
    [Category( "Metric" )]
    [Display( "m" )]
    [Formula( "0.3048000000 /" )]
    m,
    #endregion m

    #region Ym

    /// <summary>
    /// From Ym down to dam the factors are 0.3048 scaled by the prefix power, so large prefixes get
    /// tiny factors: 1 Ym / 3.048e-25 ≈ 3.28e24 ft.
    /// </summary>
    [Description( "Yottameter (Ym)" )]
    [Category( "Metric" )]
    [Formula( "3.048000000e-25 /" )]
    [Display( "Ym" )]
    Ym = 6,
    #endregion Ym

    #region Zm

    [Category( "Metric" )]
    [Formula( "3.048000000e-22 /" )]
    [Description( "Zettameter (Zm)" )]
    [Display( "Zm" )]
    Zm = 7,
    #endregion Zm

    #region Em

    [Category( "Metric" )]
    [Formula( "3.048000000e-19 /" )]
    [Description( "Exameter (Em)" )]
    [Display( "Em" )]
    Em = 8,
    #endregion Em

    #region Pm

    [Formula( "3.048000000e-16 /" )]
    [Category( "Metric" )]
    [Description( "Petameter (Pm)" )]
    [Display( "Pm" )]
    Pm = 9,
    #endregion Pm

    #region Tm

    [Description( "Terameter (Tm)" )]
    [Category( "Metric" )]
    [Formula( "3.048000000e-13 /" )]
    [Display( "Tm" )]
    Tm = 10,
    #endregion Tm

    #region Gm

    [Category( "Metric" )]
    [Formula( "3.048000000e-10 /" )]
    [Description( "Gigameter (Gm)" )]
    [Display( "Gm" )]
    Gm = 11,
    #endregion Gm

    #region Mm

    [Formula( "3.048000000e-7 /" )]
    [Category( "Metric" )]
    [Description( "Megameter (Mm)" )]
    [Display( "Mm" )]
    Mm = 12,
    #endregion Mm

    #region hm

    /// <summary>
    /// hm and dam follow Mm in numbering, not in size order; 1 hm / 0.003048 ≈ 32.81 ft.
    /// </summary>
    [Category( "Metric" )]
    [Description( "Hectometer (hm)" )]
    [Display( "hm" )]
    [Formula( "0.003048000000 /" )]
    hm = 13,
    #endregion hm

    #region dam

    [Formula( "0.03048000000 /" )]
    [Category( "Metric" )]
    [Description( "Decameter (dam)" )]
    [Display( "dam" )]
    dam = 14,
    #endregion dam

    #region pm

    /// <summary>
    /// Sub-metre units get large factors instead: one foot is 3.048e11 pm, so 3.048e11 pm /
    /// 304800000000 = 1 ft.
    /// </summary>
    [Formula( "304800000000 /" )]
    [Category( "Metric" )]
    [Description( "Picometer (pm)" )]
    [Display( "pm" )]
    pm = 15,
    #endregion pm

    #region fm

    [Description( "Femtometer (fm)" )]
    [Category( "Metric" )]
    [Formula( "3.048000000e14 /" )]
    [Display( "fm" )]
    fm = 16,
    #endregion fm

    #region am

    [Category( "Metric" )]
    [Formula( "3.048000000e17 /" )]
    [Description( "Attometer (am)" )]
    [Display( "am" )]
    am = 17,
    #endregion am

    #region zm

    [Description( "Zeptometer (zm)" )]
    [Formula( "3.048000000e20 /" )]
    [Category( "Metric" )]
    [Display( "zm" )]
    zm = 18,
    #endregion zm

    #region ym

    [Formula( "3.048000000e23 /" )]
    [Category( "Metric" )]
    [Description( "Yoctometer (ym)" )]
    [Display( "ym" )]
    ym = 19,
    #endregion ym

    #region km

    /// <summary>
    /// km, dm and cm are numbered after the smallest prefixes; 1 km / 0.0003048 ≈ 3280.84 ft.
    /// </summary>
    [Description( "Kilometer (km)" )]
    [Category( "Metric" )]
    [Formula( "0.0003048000000 /" )]
    [Display( "km" )]
    km = 20,
    #endregion km

    #region dm

    [Category( "Metric" )]
    [Formula( "3.048000000 /" )]
    [Description( "Decimeter (dm)" )]
    [Display( "dm" )]
    dm = 21,
    #endregion dm

    #region cm

    [Formula( "30.48000000 /" )]
    [Category( "Metric" )]
    [Description( "Centimeter (cm)" )]
    [Display( "cm" )]
    cm = 22,
    #endregion cm

    #region mm

    [Category( "Metric" )]
    [Description( "Millimeter (mm)" )]
    [Display( "mm" )]
    [Formula( "304.8000000 /" )]
    mm = 23,
    #endregion mm

    #region µm

    /// <summary>
    /// C# identifiers may contain letters such as µ and Å, so these members are named by the
    /// symbols themselves.
    /// </summary>
    [Formula( "304800.0000 /" )]
    [Category( "Metric" )]
    [Description( "Mikrometer (µm)" )]
    [Display( "µm" )]
    µm = 24,
    #endregion µm

    #region nm

    [Formula( "304800000.0 /" )]
    [Category( "Metric" )]
    [Description( "Nanometer (nm)" )]
    [Display( "nm" )]
    nm = 25,
    #endregion nm

    #region Å

    /// <summary>
    /// One angstrom is 1e-10 m, giving 3.048e9 Å per foot.
    /// </summary>
    [Description( "Angstrom (Å)" )]
    [Category( "Metric" )]
    [Formula( "3048000000 /" )]
    [Display( "Å" )]
    Å = 26,
    #endregion Å

    #region au

    /// <summary>
    /// Astronomic factors are tiny fractions of the unit per foot: 1 au / 2.037462155e-12 ≈
    /// 4.908e11 ft.
    /// </summary>
    [Category( "Astronomic" )]
    [Formula( "2.037462155e-12 /" )]
    [Description( "Astronomical unit (au)" )]
    [Display( "au" )]
    au = 27,
    #endregion au

    #region pc

    [Description( "Parsec (pc)" )]
    [Category( "Astronomic" )]
    [Formula( "9.877895275e-18 /" )]
    [Display( "pc" )]
    pc = 28,
    #endregion pc

    #region ly

    [Formula( "3.221738542e-17 /" )]
    [Category( "Astronomic" )]
    [Description( "Light-year (ly)" )]
    [Display( "ly" )]
    ly = 29,
    #endregion ly

    #region lh

    [Description( "Light-hour (lh)" )]
    [Category( "Astronomic" )]
    [Formula( "2.824176006e-13 /" )]
    [Display( "lh" )]
    lh = 30,
    #endregion lh

    #region lm

    /// <summary>
    /// The member is named lmin, and its symbol is also "lmin", while its region label reads lm.
    /// </summary>
    [Category( "Astronomic" )]
    [Formula( "1.694505604e-11 /" )]
    [Description( "Light-minute (lmin)" )]
    [Display( "lmin" )]
    lmin = 31,
    #endregion lm

    #region ls

    /// <summary>
    /// The member name lights has no space, while its Display and Description use "light s", so a
    /// lookup by symbol and a lookup by member name need different strings.
    /// </summary>
    [Formula( "1.016703362e-9 /" )]
    [Category( "Astronomic" )]
    [Description( "Light-second (light s)" )]
    [Display( "light s" )]
    lights = 32,
    #endregion ls
  }
#pragma warning restore 1591
  #region Pressure

  /// <summary>
  /// Each factor counts that unit in one psi, so dividing a reading by it gives psi: 101325 Pa /
  /// 6894.757293 ≈ 14.696 psi. Regions only group the source; values run 0 to 29 without gaps.
  /// </summary>
  public enum ePressureUnit {
    #region Imperial Units

    #region psi

    [Formula( "1.000000000 /" )]
    [Display( "psi" )]
    [Category( "Imperial" )]
    [Description( "Pound per square inch (psi)" )]
    psi = 0,
    #endregion psi

    #region kpsi

    /// <summary>
    /// 5 kpsi / 0.001 = 5000 psi.
    /// </summary>
    [Description( "Kilopound per square inch (kpsi)" )]
    [Category( "Imperial" )]
    [Formula( "0.001000000000 /" )]
    [Display( "kpsi" )]
    kpsi = 1,
    #endregion kpsi

    #endregion Imperial Units

    #region Metric Units

    #region Pa
    /// <summary>
    /// 6894.757293 Pa make one psi, and the other prefixed pascals scale that figure by their power
    /// of ten.
    /// </summary>
    [Category( "Metric" )]
    [Formula( "6894.757293 /" )]
    [Description( "Pascal (Pa)" )]
    [Display( "Pa" )]
    Pa = 2,
    #endregion Pa

    #region TPa

    [Formula( "6.894757293e-9 /" )]
    [Category( "Metric" )]
    [Description( "Terapascal (TPa)" )]
    [Display( "TPa" )]
    TPa = 3,
    #endregion TPa

    #region GPa
    [Category( "Metric" )]
    [Description( "Gigapascal (GPa)" )]
    [Display( "GPa" )]
    [Formula( "6.894757293e-6 /" )]
    GPa = 4,
    #endregion GPa

    #region daPa
    [Description( "Decapascal (daPa)" )]
    [Category( "Metric" )]
    [Display( "daPa" )]
    [Formula( "689.4757293 /" )]
    daPa = 5,
    #endregion daPa

    #region mPa
    [Description( "Millipascal (mPa)" )]
    [Category( "Metric" )]
    [Formula( "6894757.293 /" )]
    [Display( "mPa" )]
    mPa = 6,
    #endregion mPa

    #region µPa
    [Category( "Metric" )]
    [Formula( "6894757293 /" )]
    [Description( "Micropascal (µPa)" )]
    [Display( "µPa" )]
    µPa = 7,
    #endregion µPa

    #region nPa

    [Formula( "6894757293000 /" )]
    [Category( "Metric" )]
    [Description( "Nanopascal (nPa)" )]
    [Display( "nPa" )]
    nPa = 8,
    #endregion nPa

    #region MPa

    /// <summary>
    /// 34.4738 MPa / 0.006894757293 ≈ 5000 psi.
    /// </summary>
    [Category( "Metric" )]
    [Description( "Megapascal (MPa)" )]
    [Display( "MPa" )]
    [Formula( "0.006894757293 /" )]
    MPa = 9,
    #endregion MPa

    #region kPa

    [Category( "Metric" )]
    [Description( "Kilopascal (kPa)" )]
    [Display( "kPa" )]
    [Formula( "6.894757293 /" )]
    kPa = 10,
    #endregion kPa

    #region hPa
    /// <summary>
    /// hPa and mbar share 68.94757293, as kPa and pz share 6.894757293 and µbar and Ba share
    /// 68947.57293, so each pair converts identically.
    /// </summary>
    [Category( "Metric" )]
    [Description( "Hectopascal (hPa)" )]
    [Display( "hPa" )]
    [Formula( "68.94757293 /" )]
    hPa = 11,
    #endregion hPa

    #region bar

    [Formula( "0.06894757293 /" )]
    [Category( "Metric" )]
    [Description( "Bar (bar)" )]
    [Display( "bar" )]
    bar = 12,
    #endregion bar

    #region kbar

    [Category( "Metric" )]
    [Description( "Kilobar (kbar)" )]
    [Display( "kbar" )]
    [Formula( "6.894757293e-5 /" )]
    kbar = 13,
    #endregion kbar

    #region µbar

    [Formula( "68947.57293 /" )]
    [Category( "Metric" )]
    [Description( "Microbar (µbar)" )]
    [Display( "µbar" )]
    µbar = 14,
    #endregion µbar

    #region mbar

    [Formula( "68.94757293 /" )]
    [Category( "Metric" )]
    [Description( "Millibar (mbar)" )]
    [Display( "mbar" )]
    mbar = 15,
    #endregion mbar

    #region Ba

    [Description( "Barye (Ba)" )]
    [Category( "Metric" )]
    [Formula( "68947.57293 /" )]
    [Display( "Ba" )]
    Ba = 16,
    #endregion Ba

    #region pz

    [Category( "Metric" )]
    [Formula( "6.894757293 /" )]
    [Description( "Pieze (pz)" )]
    [Display( "pz" )]
    pz = 17,
    #endregion pz

    #endregion Metric Units

    #region Atmospherical Units

    #region atm
    /// <summary>
    /// 1 atm / 0.06804596391 ≈ 14.696 psi.
    /// </summary>
    [Description( "Atmosphere (atm)" )]
    [Category( "Atmospherical" )]
    [Display( "atm" )]
    [Formula( "0.06804596391 /" )]
    atm = 18,
    #endregion atm

    #region at
    [Category( "Atmospherical" )]
    [Description( "Technical atmosphere (at)" )]
    [Display( "at" )]
    [Formula( "0.07030695796 /" )]
    at = 19,
    #endregion at

    #region atü
    /// <summary>
    /// Same factor as bar, so a value in atü converts exactly as a value in bar does.
    /// </summary>
    [Category( "Atmospherical" )]
    [Description( "Atmosphäre Überdruck (atü)" )]
    [Display( "atü" )]
    [Formula( "0.06894757293 /" )]
    atü = 20,
    #endregion atü

    #endregion Atmospherical Units

    #region Mercury Units

    #region torr
    /// <summary>
    /// torr and mmHg share 51.7149252 per psi: 760 torr / 51.7149252 ≈ 14.696 psi.
    /// </summary>
    [Category( "Mercury" )]
    [Description( "Torr (torr)" )]
    [Display( "torr" )]
    [Formula( "51.7149252 /" )]
    torr = 21,

    #endregion torr

    #region mmHg
    [Display( "mmHg" )]
    [Description( "Millimeter of mercury (mmHg)" )]
    [Category( "Mercury" )]
    [Formula( "51.7149252 /" )]
    mmHg = 22,
    #endregion mmHg

    #region mHg
    [Category( "Mercury" )]
    [Description( "Metre of mercury (mHg)" )]
    [Display( "mHg" )]
    [Formula( "0.0517149252 /" )]
    mHg = 23,
    #endregion mHg

    #region cmHg
    [Display( "cmHg" )]
    [Description( "Centimeter of mercury (cmHg)" )]
    [Category( "Mercury" )]
    [Formula( "5.17149252 /" )]
    cmHg = 24,
    #endregion cmHg

    #region inHg
    /// <summary>
    /// 29.92 inHg / 2.036020677 ≈ 14.695 psi.
    /// </summary>
    [Display( "inHg" )]
    [Description( "Inch of mercury (inHg)" )]
    [Category( "Mercury" )]
    [Formula( "2.036020677 /" )]
    inHg = 25,
    #endregion inHg
    #endregion Mercury Units

    #region Water Units

    #region mmH2O

    [Category( "Water" )]
    [Description( "Millimeter of water (mmH2O)" )]
    [Display( "mmH2O" )]
    [Formula( "703.0695796 /" )]
    mmH2O = 26,
    #endregion mmH2O

    #region cmH2O
    [Description( "Centimeter of water (cmH2O)" )]
    [Category( "Water" )]
    [Display( "cmH2O" )]
    [Formula( "70.30695796 /" )]
    cmH2O = 27,
    #endregion cmH2O

    #region mH2O
    [Category( "Water" )]
    [Description( "Metre of water (mH2O)" )]
    [Display( "mH2O" )]
    [Formula( "0.7030695796 /" )]
    mH2O = 28,
    #endregion mH2O

    #region inH2O
    /// <summary>
    /// 27.68 inH2O / 27.67990471 ≈ 1 psi; the other water units step by factors of ten from mmH2O
    /// to mH2O.
    /// </summary>
    [Category( "Water" )]
    [Description( "Inch of water (inH2O)" )]
    [Display( "inH2O" )]
    [Formula( "27.67990471 /" )]
    inH2O = 29,
    #endregion inH2O

    #endregion Water Units
  }
  #endregion Pressure

  #region Temperature

  /// <summary>
  /// Temperature scales have offsets, so most formulas here hold several steps and end in degrees
  /// Fahrenheit. Step order matters: adding 32 before multiplying by 9 would give a different
  /// result.
  /// </summary>
  public enum eTemperatureUnit {
    #region Fahrenheit

    #region F

    /// <summary>
    /// Reference scale: a single divide by 1.
    /// </summary>
    [Display( "°F" )]
    [Description( "Degree Fahrenheit (°F)" )]
    [Formula( "1.000000000 /" )]
    [Category( "Imperial" )]
    F = 0,
    #endregion F

    #endregion Fahrenheit

    #region Celsius

    #region C

    /// <summary>
    /// 100 °C: 100 × 9 = 900, ÷ 5 = 180, + 32 = 212 °F.
    /// </summary>
    [Category( "Metric" )]
    [Display( "°C" )]

    [Description( "Degree Celsius (°C)" )]
    [Formula( "9 *|5 /|32 +" )]
    C = 1,
    #endregion C

    #endregion Celsius

    #region Misc

    #region K

    /// <summary>
    /// 273.15 K: × 9 = 2458.35, ÷ 5 = 491.67, − 459.67 = 32 °F.
    /// </summary>
    [Category( "Miscellaneous" )]
    [Display( "K" )]
    [Description( "Kelvin (K)" )]
    [Formula( "9 *|5 /|459.67 -" )]
    K = 2,
    #endregion K

    #region R

    /// <summary>
    /// Rankine degrees are Fahrenheit-sized, so only the offset applies: 491.67 °R − 459.67 = 32
    /// °F.
    /// </summary>
    [Display( "°R" )]
    [Description( "Degree Rankine (°R)" )]
    [Formula( "459.67 -" )]
    [Category( "Miscellaneous" )]
    R = 3,
    #endregion R

    #region De

    /// <summary>
    /// Delisle counts downward, hence the step that multiplies by -1: 150 °De × 6 = 900, ÷ 5 = 180,
    /// × -1 = -180, + 212 = 32 °F.
    /// </summary>
    [Display( "°De" )]
    [Description( "Degree Delisle (°De)" )]
    [Formula( "6 *|5 /|-1 *|212 +" )]
    [Category( "Miscellaneous" )]
    De = 4,
    #endregion De

    #region N

    /// <summary>
    /// 33 °N × 60 = 1980, ÷ 11 = 180, + 32 = 212 °F; the last step is written with a leading space.
    /// </summary>
    [Description( "Degree Newton (°N)" )]
    [Category( "Miscellaneous" )]
    [Formula( "60 *|11 /| 32 +" )]
    [Display( "°N" )]
    N = 5,
    #endregion N

    #region Re

    /// <summary>
    /// 80 °Ré × 9 = 720, ÷ 4 = 180, + 32 = 212 °F.
    /// </summary>
    [Category( "Miscellaneous" )]
    [Formula( "9 *|4 /|32 +" )]
    [Display( "°Ré" )]
    [Description( "Degree Réaumur (°Ré)" )]
    Re = 6,
    #endregion Re

    #region Ro
    /// <summary>
    /// Here the offset is removed first: 60 °Rø − 7.5 = 52.5, × 24 = 1260, ÷ 7 = 180, + 32 = 212
    /// °F.
    /// </summary>
    [Description( "Degree Rømer (°Rø)" )]
    [Formula( "7.5 -|24 *|7 /| 32 +" )]

    [Display( "°Rø" )]
    [Category( "Miscellaneous" )]
    Ro = 7
    #endregion Ro

    #endregion Misc
  }
  #endregion Temperature

  #region Weight

  /// <summary>
  /// Each factor counts that unit in one pound, so dividing by it gives lb: 1 kg / 0.45359237 ≈
  /// 2.2046 lb. Values run 0 to 28 without gaps.
  /// </summary>
  public enum eWeightUnit {
    #region Imperial Units

    #region lb

    [Category( "Imperial" )]
    [Description( "Pound (lb)" )]
    [Display( "lb" )]
    [Formula( "1.000000000 /" )]
    lb = 0,
    #endregion lb

    #region oz
    [Formula( "16.00000000 /" )]
    [Category( "Imperial" )]
    [Description( "Ounce (oz)" )]
    [Display( "oz" )]
    oz = 1,
    #endregion oz
    #region gr
    [Formula( "7000.000000 /" )]
    [Category( "Imperial" )]
    [Description( "Grain (gr)" )]
    [Display( "gr" )]
    gr = 2,
    #endregion gr

    #region dr
    /// <summary>
    /// 256 dr / 256 = 1 lb.
    /// </summary>
    [Description( "Dram (dr)" )]
    [Category( "Imperial" )]
    [Formula( "256 /" )]
    [Display( "dr" )]
    dr = 3,
    #endregion dr

    #endregion Imperial Units

    #region Imperial United States Customary Units

    #region shcwt
    /// <summary>
    /// 0.01 per pound makes one sh cwt 100 lb: 3 sh cwt / 0.01 = 300 lb.
    /// </summary>
    [Category( "Imperial American" )]
    [Formula( "0.01000000000 /" )]
    [Description( "Hundredweight (sh cwt)" )]
    [Display( "sh cwt" )]
    shcwt = 4,
    #endregion shcwt

    #region americanquarter
    [Description( "Quarter (american quarter)" )]
    [Formula( "0.002000000000 /" )]
    [Category( "Imperial American" )]
    [Display( "american quarter" )]
    americanquarter = 5,
    #endregion americanquarter

    #region shortton
    /// <summary>
    /// 0.0005 per pound makes one short ton 2000 lb.
    /// </summary>
    [Formula( "0.0005000000000 /" )]
    [Category( "Imperial American" )]
    [Description( "Ton (short ton)" )]
    [Display( "short ton" )]
    shortton = 6,
    #endregion shortton

    #endregion Imperial United States Customary Units

    #region Imperial United Kingdom Units

    #region stone
    /// <summary>
    /// 0.07142857143 is 1/14, so 2 stone / 0.07142857143 ≈ 28 lb.
    /// </summary>
    [Description( "Stone (stone)" )]
    [Category( "Imperial British" )]
    [Display( "stone" )]
    [Formula( "0.07142857143 /" )]
    stone = 7,
    #endregion stone

    #region longcwt
    [Description( "Hundredweight (long cwt)" )]
    [Category( "Imperial British" )]
    [Formula( "0.008928571429 /" )]
    [Display( "long cwt" )]
    longcwt = 8,
    #endregion longcwt

    #region britishquarter
    [Category( "Imperial British" )]
    [Formula( "0.001785714286 /" )]
    [Description( "Quarter (british quarter)" )]
    [Display( "british quarter" )]
    britishquarter = 9,
    #endregion britishquarter

    #region longton
    /// <summary>
    /// 0.0004464285714 is 1/2240, so one long ton is 2240 lb.
    /// </summary>
    [Description( "Ton (long ton)" )]
    [Formula( "0.0004464285714 /" )]
    [Category( "Imperial British" )]
    [Display( "long ton" )]
    longton = 10,
    #endregion longton

    #endregion Imperial United Kingdom Units

    #region Metric Units

    #region kg
    [Category( "Metric" )]
    [Description( "Kilogram (kg)" )]
    [Display( "kg" )]
    [Formula( "0.4535923700 /" )]
    kg = 11,
    #endregion kg

    #region mg
    [Category( "Metric" )]
    [Display( "mg" )]
    [Formula( "453592.3700 /" )]
    [Description( "Milligram (mg)" )]
    mg = 12,
    #endregion mg
    #region µg
    [Description( "Microgram (µg)" )]
    [Category( "Metric" )]
    [Formula( "453592370.0 /" )]
    [Display( "µg" )]
    µg = 13,
    #endregion µg
    #region g
    [Category( "Metric" )]
    [Description( "Gram (g)" )]
    [Display( "g" )]
    [Formula( "453.5923700 /" )]
    g = 14,
    #endregion g

    #region carat
    /// <summary>
    /// A carat is 0.2 g, so 453.59237 g ÷ 0.2 = 2267.96185 carats per pound.
    /// </summary>
    [Display( "carat" )]
    [Formula( "2267.961850 /" )]
    [Category( "Metric" )]
    [Description( "Carat (carat)" )]
    carat = 15,

    #endregion carat

    #region t
    /// <summary>
    /// One tonne is 1000 kg, so its factor is the kg factor divided by 1000.
    /// </summary>
    [Formula( "0.0004535923700 /" )]
    [Category( "Metric" )]
    [Description( "tonne (t)" )]
    [Display( "t" )]
    t = 16,
    #endregion t

    #endregion Metric Units

    #region Troy Units

    #region lbt
    /// <summary>
    /// Troy factors are troy units per pound: 1.215277778 lb t per lb makes 1 lb t ≈ 0.8229 lb.
    /// </summary>
    [Description( "Pound (lb t)" )]
    [Formula( "1.215277778 /" )]
    [Category( "Troy" )]
    [Display( "lb t" )]
    lbt = 17,
    #endregion lbt

    #region ozt
    [Description( "Ounce (oz t)" )]
    [Category( "Troy" )]
    [Display( "oz t" )]
    [Formula( "14.58333333 /" )]
    ozt = 18,
    #endregion ozt

    #region pwt
    [Category( "Troy" )]
    [Display( "pwt" )]

    [Formula( "291.6666667 /" )]
    [Description( "Pennyweight (pwt)" )]
    pwt = 19,
    #endregion pwt

    #endregion Troy Units

    #region Chinese weight units

    #region candareen
    /// <summary>
    /// These factors put the catty at 0.5 kg (0.45359237 / 0.90718474 = 0.5), and the factors rise
    /// tenfold from catty to tael to mace to candareen.
    /// </summary>
    [Category( "Chinese" )]
    [Formula( "907.1847400 /" )]
    [Description( "Candareen (candareen)" )]
    [Display( "candareen" )]
    candareen = 20,
    #endregion candareen

    #region mace

    [Display( "mace" )]
    [Category( "Chinese" )]
    [Description( "Mace (mace)" )]
    [Formula( "90.71847400 /" )]
    mace = 21,
    #endregion mace

    #region tael
    [Description( "Tael (tael)" )]
    [Formula( "9.071847400 /" )]
    [Category( "Chinese" )]
    [Display( "tael" )]
    tael = 22,
    #endregion tael

    #region catty
    [Category( "Chinese" )]
    [Display( "catty" )]
    [Description( "Catty (catty)" )]
    [Formula( "0.9071847400 /" )]
    catty = 23,
    #endregion catty

    #endregion Chinese weight units

    #region Japanese weight units

    #region fun
    /// <summary>
    /// The hyakume factor puts one hyakume at 0.375 kg (0.45359237 / 1.209579653); momme and fun
    /// are 100 and 1000 times that factor, kan a tenth of it (3.75 kg), and kin gives 0.6 kg.
    /// </summary>
    [Description( "Fun (fun)" )]
    [Category( "Japanese" )]
    [Formula( "1209.579653 /" )]
    [Display( "fun" )]
    fun = 24,
    #endregion fun

    #region momme
    [Category( "Japanese" )]
    [Formula( "120.9579653 /" )]
    [Description( "Momme (momme)" )]
    [Display( "momme" )]
    momme = 25,
    #endregion momme

    #region hyakume
    [Category( "Japanese" )]
    [Formula( "1.209579653 /" )]
    [Description( "Hyakume (hyakume)" )]
    [Display( "hyakume" )]
    hyakume = 26,
    #endregion hyakume

    #region kin
    [Category( "Japanese" )]
    [Description( "Kin (kin)" )]
    [Display( "kin" )]
    [Formula( "0.7559872833 /" )]
    kin = 27,
    #endregion kin

    #region kan
    [Category( "Japanese" )]
    [Display( "kan" )]
    [Description( "Kan (kan)" )]
    [Formula( "0.1209579653 /" )]
    kan = 28,
    #endregion kan

    #endregion Japanese weight units

    #endregion Weight
  }

}
