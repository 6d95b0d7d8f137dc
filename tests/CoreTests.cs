using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Jalrono.Util;
using Jalrono.Util.Attributes;
using Jalrono.Util.Reflection;
using Jalrono.Util.Security;
using Jalrono.Util.Units;
using Xunit;
using Path = System.IO.Path;

public class CoreTests
{
    public class Item
    {
        public string Name { get; set; }
        public int Size { get; set; }
        public int? Weight { get; set; }
    }

    [Fact]
    public void CommandLineParsesNamesAndValuesAndSkipsInvalidArguments()
    {
        Hashtable args = CommandLine.Parse(new[] { "/File:C:\\data\\x.csv", "\"/metric\"", "", "plain", "/n:1", "/N:2" });

        Assert.Equal("C:\\data\\x.csv", args["file"]);
        Assert.Equal(string.Empty, args["metric"]);
        Assert.Equal("2", args["n"]);
        Assert.Equal(3, args.Count);
        Assert.Empty(CommandLine.Parse(null));
    }

    [Fact]
    public void EditableObjectCancelRestoresAndEndKeeps()
    {
        var edit = new EditableObject<Item>(new Item { Name = "a", Size = 1, Weight = 5 });

        edit.BeginEdit();
        edit.Entity.Name = "b";
        edit.Entity.Weight = null;
        edit.CancelEdit();
        Assert.Equal("a", edit.Entity.Name);
        Assert.Equal(5, edit.Entity.Weight);

        edit.BeginEdit();
        edit.Entity.Size = 2;
        edit.EndEdit();
        edit.CancelEdit();
        Assert.Equal(2, edit.Entity.Size);
    }

    [Fact]
    public void EnumExtensionLooksUpLabelsAndFlags()
    {
        Assert.Equal("LongSimple", LogHeaderType.LongSimple.GetName());
        Assert.Equal(LogHeaderType.LongSimple, "Long - Simple".GetEnum<LogHeaderType>());
        Assert.Equal(eMeasurementType.Metric, "Metric".GetEnum<eMeasurementType>());
        Assert.Equal(LogHeaderType.Short, "Long - simple".GetEnum(LogHeaderType.Short));
        Assert.Equal(LogHeaderType.None, "unknown".GetEnum<LogHeaderType>());
        Assert.Equal(LogHeaderType.Long, "long".ParseEnum<LogHeaderType>());
        Assert.Throws<ArgumentException>(() => "unknown".ParseEnum<LogHeaderType>());

        FileAttributes both = FileAttributes.ReadOnly.Add(FileAttributes.Hidden);
        Assert.Equal(FileAttributes.ReadOnly | FileAttributes.Hidden, both);
        Assert.True(both.Has(FileAttributes.Hidden));
        Assert.False(both.Has(FileAttributes.System));
        Assert.True(both.Remove(FileAttributes.ReadOnly).Is(FileAttributes.Hidden));
        Assert.Throws<ArgumentException>(() => both.Add("x"));
    }

    [Fact]
    public void AttributesOfUnitsAndEnumsAreRead()
    {
        Assert.Equal("Meter (m)", eLengthUnit.m.GetDescription());
        Assert.Equal("m", eLengthUnit.m.GetDisplay());
        Assert.Equal("Metric", eLengthUnit.m.GetCategory());
        Assert.Equal("0.3048000000 /", eLengthUnit.m.GetFormula());
        Assert.Equal(string.Empty, eLengthUnit.m.GetShortDisplay());
        Assert.Equal("psi", ePressureUnit.psi.GetDisplay());
        Assert.Equal("Long - Simple", LogHeaderType.LongSimple.GetDisplay());
        Assert.Equal("Imperial", eMeasurementType.Imperial.GetDescription());
    }

    [Fact]
    public void EnumerableDistinctByDelegateAndDescendants()
    {
        var words = new[] { "Apple", "apple", "Pear" };
        Assert.Equal(new[] { "Apple", "Pear" },
            words.Distinct((a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase), s => s.ToUpperInvariant().GetHashCode()));
        Assert.Equal(3, words.Distinct((a, b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase)).Count());

        var tree = new[] { 1, 5 };
        Func<int, int[]> children = n => n < 3 ? new[] { n + 1 } : new int[0];
        Assert.Equal(new[] { 1, 2, 3, 5 }, tree.Descendants(children));
    }

    [Fact]
    public void ObjectSorterSortsByPropertyInEitherDirection()
    {
        var items = new[] { new Item { Size = 2 }, new Item { Size = 3 }, new Item { Size = 1 } };

        Array.Sort(items, new ObjectSorter { SortPropertyName = "Size" });
        Assert.Equal(new[] { 1, 2, 3 }, items.Select(i => i.Size));

        Array.Sort(items, new ObjectSorter { SortPropertyName = "Size", SortDir = ListSortDirection.Descending });
        Assert.Equal(new[] { 3, 2, 1 }, items.Select(i => i.Size));

        Assert.Equal(0, new ObjectSorter { SortPropertyName = "Missing" }.Compare(items[0], items[1]));
    }

    [Fact]
    public void TimeSpanMultipliesAndReadsFriendly()
    {
        Assert.Equal(TimeSpan.FromMinutes(3), TimeSpan.FromMinutes(1).Multiply(3));
        Assert.Equal(TimeSpan.FromSeconds(90), TimeSpan.FromMinutes(1).Multiply(1.5));
        Assert.Equal("2 years, 70 days", TimeSpan.FromDays(800).ToFriendlyString());
        Assert.Equal("-1d, 1h, 1m, 1s", TimeSpan.FromSeconds(-90061).ToFriendlyString(true));
        Assert.Equal(string.Empty, TimeSpan.FromMilliseconds(500).ToFriendlyString());
        Assert.Equal("N/A", TimeSpan.MaxValue.ToFriendlyString());
    }

    [Fact]
    public void TicketValidatesAndRejectsTamperingAndAge()
    {
        string ticket = Ticket.Generate(new[] { "user-1", "a.b" });

        Assert.True(Ticket.IsValid(ticket));
        Assert.Equal("user1", Ticket.OnePiece(ticket, 0));
        Assert.Equal("ab", Ticket.OnePiece(ticket, 1));
        Assert.Throws<InvalidOperationException>(() => Ticket.OnePiece(ticket, 9));
        Assert.True(Ticket.Age(ticket) < TimeSpan.FromMinutes(1));
        Assert.False(Ticket.IsValid(ticket.Replace("user1", "user2")));
        Assert.False(Ticket.IsValid("user1"));
        Assert.False(Ticket.IsValid("user1.today.0123abcd"));
        Assert.Throws<ArgumentException>(() => Ticket.Generate(new string[0]));

        string old = Ticket.Generate(new[] { "user1" }, DateTime.Now.AddSeconds(-Ticket.ExpirationInSeconds - 60));
        Assert.True(Ticket.IsExpired(old));
        Assert.False(Ticket.IsValid(old));
        Assert.True(Ticket.AgeInTicks(old) > TimeSpan.FromSeconds(Ticket.ExpirationInSeconds).Ticks);
    }

    [Fact]
    public void AssemblyExtractorListsClassesAndInterfaces()
    {
        var extractor = new AssemblyExtractor();
        var classes = new ArrayList();
        var interfaces = new ArrayList();

        Assert.True(extractor.OpenAssembly(typeof(Ticket).Assembly.Location));
        extractor.EnumerateClasses(classes);
        Assert.Contains(typeof(Ticket), classes.Cast<Type>());
        Assert.DoesNotContain(typeof(Jalrono.Util.Web.StatusCode), classes.Cast<Type>());

        Assert.True(extractor.OpenAssembly(typeof(Xunit.Abstractions.ITest).Assembly.Location));
        extractor.EnumerateInterfaces(interfaces);
        Assert.Contains(typeof(Xunit.Abstractions.ITest), interfaces.Cast<Type>());

        Assert.False(new AssemblyExtractor().OpenAssembly(Path.Combine(Path.GetTempPath(), "missing.dll")));
        Assert.False(extractor.OpenAssembly(Path.Combine(Path.GetTempPath(), "missing.dll")));
        Assert.Equal(interfaces.Count, extractor.EnumerateInterfaces(interfaces));
    }

    [Fact]
    public void AssemblyBuildDateKeepsTheDate()
    {
        Assert.Equal(new DateTime(2011, 5, 4), new AssemblyBuildDate(2011, 5, 4).BuildDate);
        Assert.Throws<ArgumentOutOfRangeException>(() => new AssemblyBuildDate(2011, 13, 4));
    }
}
