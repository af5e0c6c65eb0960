// Replacement of the module communication class mvk, working over simulated modules instead of
// the network, and stand-ins for the module drivers MVKSafety and MVKPlasma. The modules are
// devices: the host or a test fills mvk.module with them; nothing is sent over the network.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Prüfsystem.Geräteklassen
{
    public class MVKSafety { }

    public class MVKPlasma
    {
        public Pruefsystem_allg.allgemein allg;
        public MVKPlasma(Pruefsystem_allg.allgemein allg) { this.allg = allg; }
    }
}

/// <summary>A simulated module under test: its MAC, replies keyed by request bytes, and state.</summary>
public class simuliertes_modul
{
    public string mac;
    public string ip;
    public bool testmodus;
    public readonly Dictionary<string, byte[]> antworten = new Dictionary<string, byte[]>();
    public readonly Dictionary<byte, bool> pwm_ports = new Dictionary<byte, bool>();
    public readonly Dictionary<byte, bool> io_ports = new Dictionary<byte, bool>();

    public simuliertes_modul(string mac) { this.mac = mac; }

    public static string schluessel(byte[] anfrage) => BitConverter.ToString(anfrage);

    public void set_antwort(byte[] anfrage, byte[] antwort) { antworten[schluessel(anfrage)] = antwort; }

    public static string mac_norm(string mac) =>
        new string((mac ?? "").Where(Uri.IsHexDigit).ToArray()).ToUpperInvariant();
}

public class mvk
{
    /// <summary>The simulated modules reachable by every mvk.</summary>
    public static readonly List<simuliertes_modul> module = new List<simuliertes_modul>();

    public string modul_ip;
    private string adapter;

    public mvk(Prüfsystem.Geräteklassen.MVKSafety safety, Prüfsystem.Geräteklassen.MVKPlasma plasma) { }

    /// <summary>This machine's network interfaces: names, IPv4 addresses, count.</summary>
    public Tuple<string[], string[], int> adapternames
    {
        get
        {
            var namen = new List<string>();
            var ips = new List<string>();
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                var ip = ni.GetIPProperties().UnicastAddresses
                    .FirstOrDefault(a => a.Address.AddressFamily == AddressFamily.InterNetwork);
                namen.Add("rpcap://" + ni.Name);
                ips.Add(ip == null ? "" : ip.Address.ToString());
            }
            return Tuple.Create(namen.ToArray(), ips.ToArray(), namen.Count);
        }
    }

    public bool init(string adapter)
    {
        if (!adapternames.Item1.Contains(adapter)) return false;
        this.adapter = adapter;
        return true;
    }

    public bool get_adapter_by_ip(string a, string b, string c, ref string name)
    {
        var liste = adapternames;
        for (int i = 0; i < liste.Item3; i++)
        {
            if (liste.Item2[i].StartsWith(a + "." + b + "." + c + "."))
            {
                name = liste.Item1[i];
                return true;
            }
        }
        return false;
    }

    private simuliertes_modul modul => module.FirstOrDefault(m => m.ip != null && m.ip == modul_ip);

    public bool set_modul_ip(string ip, string mac)
    {
        var m = module.FirstOrDefault(x => simuliertes_modul.mac_norm(x.mac) == simuliertes_modul.mac_norm(mac));
        if (m == null) return false;
        m.ip = ip;
        modul_ip = ip;
        return true;
    }

    public bool init_testmodus()
    {
        var m = modul;
        if (m == null) return false;
        m.testmodus = true;
        return true;
    }

    public bool deinit_testmodus()
    {
        var m = modul;
        if (m == null) return false;
        m.testmodus = false;
        return true;
    }

    private byte[] antwort(byte[] anfrage)
    {
        var m = modul;
        if (m == null) return null;
        m.antworten.TryGetValue(simuliertes_modul.schluessel(anfrage), out byte[] daten);
        return daten;
    }

    public bool send_read_request_str(byte[] anfrage, ref string ergebnis)
    {
        byte[] daten = antwort(anfrage);
        if (daten == null) return false;
        ergebnis = System.Text.Encoding.ASCII.GetString(daten).TrimEnd('\0');
        return true;
    }

    public bool send_read_request_uint16(byte[] anfrage, ref UInt16 ergebnis)
    {
        byte[] daten = antwort(anfrage);
        if (daten == null || daten.Length < 2) return false;
        ergebnis = (UInt16)((daten[0] << 8) | daten[1]);
        return true;
    }

    public bool send_read_request_byteStr(byte[] anfrage, ref string ergebnis)
    {
        byte[] daten = antwort(anfrage);
        if (daten == null) return false;
        ergebnis = BitConverter.ToString(daten);
        return true;
    }

    public bool send_read_request_byteStr_swap(byte[] anfrage, ref string ergebnis)
    {
        byte[] daten = antwort(anfrage);
        if (daten == null) return false;
        ergebnis = BitConverter.ToString(daten.Reverse().ToArray());
        return true;
    }

    public bool send_read_request_bytearry(byte[] anfrage, ref byte[] ergebnis)
    {
        byte[] daten = antwort(anfrage);
        if (daten == null) return false;
        ergebnis = (byte[])daten.Clone();
        return true;
    }

    private bool schalten(Dictionary<byte, bool> ports, byte port, bool an, bool pruefen)
    {
        if (modul == null) return false;
        if (pruefen) { ports.TryGetValue(port, out bool zustand); return zustand == an; }
        ports[port] = an;
        return true;
    }

    /// <summary>Switches the module's PWM port, or with pruefen tells whether it is in that state.</summary>
    public bool pwm_power(byte port, bool an, bool pruefen) => schalten(modul?.pwm_ports, port, an, pruefen);

    /// <summary>Switches the module's IO pin, or with pruefen tells whether it is in that state.</summary>
    public bool io_power(byte port, bool an, bool pruefen) => schalten(modul?.io_ports, port, an, pruefen);
}
