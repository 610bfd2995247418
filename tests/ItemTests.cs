using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The bag, items, equipment and gems, from the home screen (README, "Bag, items, equipment and gems").</summary>
public class ItemTests : JobTests
{
    static void Dump(string what)
    {
        File.AppendAllText("/tmp/items_dump.txt", "== " + what + "\n");
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        Start.Run("show");
        Console.SetOut(old);
        File.AppendAllText("/tmp/items_dump.txt", w.ToString());
        foreach (WinID id in Enum.GetValues(typeof(WinID)))
        {
            if (UIManager.Instance().IsOpen(id)) File.AppendAllText("/tmp/items_dump.txt", "open " + id + "\n");
        }
    }

    [Fact]
    public void Explore()
    {
        Home();
        Start.Run("click Buttons/UIEquip");
        Start.Run("click BtnCombine");
        Start.Run("click Tab/Equips");
        Dump("equips");
        Start.Run("click Equips/Current/0/Objs/Btn");
        Dump("streng");
        Start.Run("click BtnStreng");
        Wait(30);
        Dump("once");
        Start.Run("click BtnTen");
        Wait(30);
        Dump("ten");
        Wait(700);
        Dump("result");
        Start.Run("click Close");
        Start.Run("click UIBag/Close");
        Start.Run("click Buttons/UIHero");
        Wait(30);
        Dump("hero");
    }
}
