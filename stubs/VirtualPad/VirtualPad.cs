// Stand-in for a game controller: a virtual pad for machines without one.
//
// A .NET startup hook (DOTNET_STARTUP_HOOKS=/full/path/VirtualPad.dll). Before Main it attaches one
// virtual game controller to SDL - the very SDL library that MonoGame loads - so that MonoGame's
// GamePad reports it as PlayerIndex.One. If the environment variable VIRTUAL_PAD names a file (a FIFO
// works), a background thread reads commands from it, one a line, as they come:
//   press NAME | release NAME | tap NAME (press, 100 ms, release) | axis AXIS VALUE | wait MS
//   NAME: A B X Y BACK START LEFTSHOULDER RIGHTSHOULDER DPADUP DPADDOWN DPADLEFT DPADRIGHT
//         (also GUIDE LEFTSTICK RIGHTSTICK)
//   AXIS: LEFTX LEFTY RIGHTX RIGHTY (-1..1, up and right positive, as on an XNA pad)
//         TRIGGERLEFT TRIGGERRIGHT (0..1)
// Tests reference this assembly and call VirtualPad.attach(), press, release, tap, axis and command
// themselves; attach before the game's first frame, since MonoGame picks the pad up from the
// device-added event that it reads then.
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

/// <summary>The startup hook: attaches the pad and starts reading VIRTUAL_PAD.</summary>
public static class StartupHook
{
    public static void Initialize()
    {
        try
        {
            if (!VirtualPad.attach()) return;
            string path = Environment.GetEnvironmentVariable("VIRTUAL_PAD");
            if (!string.IsNullOrEmpty(path)) VirtualPad.listen(path);
        }
        catch (Exception e)
        {
            Console.Error.WriteLine("VirtualPad: " + e.Message);
        }
    }
}

/// <summary>One virtual game controller on SDL.</summary>
public static unsafe class VirtualPad
{
    // SDL_VirtualJoystickDesc, version 1 (SDL 2.24 to 2.32).
    [StructLayout(LayoutKind.Sequential)]
    struct VirtualJoystickDesc
    {
        public ushort version, type, naxes, nbuttons, nhats, vendor_id, product_id, padding;
        public uint button_mask, axis_mask;
        public IntPtr name, userdata, Update, SetPlayerIndex, Rumble, RumbleTriggers, SetLED, SendEffect;
    }

    const uint SDL_INIT_JOYSTICK = 0x200, SDL_INIT_GAMECONTROLLER = 0x2000;
    const ushort SDL_JOYSTICK_TYPE_GAMECONTROLLER = 1;
    static readonly string[] buttonNames = { "A", "B", "X", "Y", "BACK", "GUIDE", "START", "LEFTSTICK", "RIGHTSTICK",
        "LEFTSHOULDER", "RIGHTSHOULDER", "DPADUP", "DPADDOWN", "DPADLEFT", "DPADRIGHT" };
    static readonly string[] axisNames = { "LEFTX", "LEFTY", "RIGHTX", "RIGHTY", "TRIGGERLEFT", "TRIGGERRIGHT" };

    static readonly object gate = new object();
    static IntPtr joystick;
    static Thread reader;
    static delegate* unmanaged<IntPtr, int, byte, int> sdlSetButton;
    static delegate* unmanaged<IntPtr, int, short, int> sdlSetAxis;
    static delegate* unmanaged<void> sdlJoystickUpdate;
    static delegate* unmanaged<IntPtr> sdlGetError;

    /// <summary>Attaches the pad to SDL (once; later calls do nothing). False if it could not.</summary>
    public static bool attach()
    {
        lock (gate)
        {
            if (joystick != IntPtr.Zero) return true;
            string from;
            IntPtr sdl = loadSdl(out from);
            if (sdl == IntPtr.Zero)
            {
                Console.Error.WriteLine("VirtualPad: no SDL2 library found");
                return false;
            }
            sdlGetError = (delegate* unmanaged<IntPtr>)NativeLibrary.GetExport(sdl, "SDL_GetError");
            var initSubSystem = (delegate* unmanaged<uint, int>)NativeLibrary.GetExport(sdl, "SDL_InitSubSystem");
            var open = (delegate* unmanaged<int, IntPtr>)NativeLibrary.GetExport(sdl, "SDL_JoystickOpen");
            sdlSetButton = (delegate* unmanaged<IntPtr, int, byte, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualButton");
            sdlSetAxis = (delegate* unmanaged<IntPtr, int, short, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickSetVirtualAxis");
            sdlJoystickUpdate = (delegate* unmanaged<void>)NativeLibrary.GetExport(sdl, "SDL_JoystickUpdate");

            if (initSubSystem(SDL_INIT_JOYSTICK | SDL_INIT_GAMECONTROLLER) != 0) return fail("SDL_InitSubSystem");
            VirtualJoystickDesc desc = new VirtualJoystickDesc
            {
                version = 1,
                type = SDL_JOYSTICK_TYPE_GAMECONTROLLER,
                naxes = (ushort)axisNames.Length,
                nbuttons = (ushort)buttonNames.Length,
                name = Marshal.StringToHGlobalAnsi("Virtual Pad"), // kept: SDL may hold on to it
            };
            var attachEx = (delegate* unmanaged<VirtualJoystickDesc*, int>)NativeLibrary.GetExport(sdl, "SDL_JoystickAttachVirtualEx");
            int device = attachEx(&desc);
            if (device < 0) return fail("SDL_JoystickAttachVirtualEx");
            IntPtr opened = open(device);
            if (opened == IntPtr.Zero) return fail("SDL_JoystickOpen");
            joystick = opened;
            // Triggers rest at the bottom of SDL's joystick range (see setAxis).
            setAxis(4, 0f);
            setAxis(5, 0f);
            Console.Error.WriteLine("VirtualPad: virtual game controller attached (SDL from " + from + ")");
            return true;
        }
    }

    /// <summary>Holds a button down: A B X Y BACK START LEFTSHOULDER RIGHTSHOULDER DPADUP DPADDOWN DPADLEFT DPADRIGHT (also GUIDE LEFTSTICK RIGHTSTICK).</summary>
    public static void press(string name) { button(name, 1); }

    /// <summary>Lets a button go.</summary>
    public static void release(string name) { button(name, 0); }

    /// <summary>Presses a button for 100 ms, then lets go (blocks the caller meanwhile).</summary>
    public static void tap(string name)
    {
        press(name);
        Thread.Sleep(100);
        release(name);
    }

    /// <summary>Moves an axis: LEFTX LEFTY RIGHTX RIGHTY from -1 to 1 (up and right positive, as on an XNA pad), TRIGGERLEFT TRIGGERRIGHT from 0 to 1.</summary>
    public static void axis(string name, float value)
    {
        setAxis(index(axisNames, name, "axis"), value);
    }

    /// <summary>Runs one command line: press NAME, release NAME, tap NAME, axis AXIS VALUE, wait MS. Blank lines and # comments do nothing.</summary>
    public static void command(string line)
    {
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string verb = words[0].ToLowerInvariant();
        if (verb == "press" && words.Length == 2) press(words[1]);
        else if (verb == "release" && words.Length == 2) release(words[1]);
        else if (verb == "tap" && words.Length == 2) tap(words[1]);
        else if (verb == "axis" && words.Length == 3) axis(words[1], float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture));
        else if (verb == "wait" && words.Length == 2) Thread.Sleep(int.Parse(words[1]));
        else throw new ArgumentException("unknown command: " + line.Trim());
    }

    /// <summary>Reads commands from the file on a background thread, line by line as they come; a FIFO is opened again after each writer closes it, a plain file is followed as it grows.</summary>
    public static void listen(string path)
    {
        lock (gate)
        {
            if (reader != null) return;
            reader = new Thread(() => readLoop(path)) { IsBackground = true, Name = "VirtualPad" };
            reader.Start();
        }
    }

    static void readLoop(string path)
    {
        while (true)
        {
            try
            {
                while (!File.Exists(path)) Thread.Sleep(100);
                // A FIFO blocks here until a writer opens it.
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete, 1))
                {
                    StringBuilder line = new StringBuilder();
                    byte[] buffer = new byte[256];
                    bool idle = false;
                    while (true)
                    {
                        int count = stream.Read(buffer, 0, buffer.Length);
                        if (count == 0)
                        {
                            // End of what was written. A partial last line runs once nothing more comes.
                            if (!stream.CanSeek || idle) { run(line.ToString()); line.Clear(); }
                            if (!stream.CanSeek) break; // FIFO: its writer closed; open it again for the next one
                            idle = true;
                            Thread.Sleep(50);
                            continue;
                        }
                        idle = false;
                        for (int i = 0; i < count; i++)
                        {
                            char c = (char)buffer[i];
                            if (c == '\n') { run(line.ToString()); line.Clear(); }
                            else line.Append(c);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("VirtualPad: " + path + ": " + e.Message);
                Thread.Sleep(500);
            }
        }
    }

    static void run(string line)
    {
        try { command(line); }
        catch (Exception e) { Console.Error.WriteLine("VirtualPad: " + e.Message); }
    }

    // The new values reach SDL's controller state at its next SDL_JoystickUpdate, which MonoGame's event
    // loop calls each frame; calling it here too lets a test that steps the game by hand see them at once.
    static void button(string name, byte value)
    {
        int i = index(buttonNames, name, "button");
        IntPtr pad = handle();
        lock (gate) { sdlSetButton(pad, i, value); sdlJoystickUpdate(); }
    }

    static void setAxis(int i, float value)
    {
        IntPtr pad = handle();
        short raw;
        if (i >= 4)
        {
            // SDL maps a virtual pad's trigger from the whole joystick range (-32768..32767) onto the
            // controller's 0..32767, so at rest the joystick axis is at -32768.
            value = Math.Clamp(value, 0f, 1f);
            raw = (short)Math.Round(-32768 + value * 65535);
        }
        else
        {
            value = Math.Clamp(value, -1f, 1f);
            if (i == 1 || i == 3) value = -value; // SDL's Y axes point down
            raw = (short)Math.Round(value * (value < 0 ? 32768 : 32767)); // SDL's range is -32768..32767
        }
        lock (gate) { sdlSetAxis(pad, i, raw); sdlJoystickUpdate(); }
    }

    static IntPtr handle()
    {
        if (joystick == IntPtr.Zero && !attach()) throw new InvalidOperationException("the virtual pad is not attached");
        return joystick;
    }

    static int index(string[] names, string name, string what)
    {
        string key = (name ?? "").Replace("_", "").ToUpperInvariant();
        int i = Array.IndexOf(names, key);
        if (i < 0) throw new ArgumentException("unknown " + what + ": " + name);
        return i;
    }

    static bool fail(string call)
    {
        Console.Error.WriteLine("VirtualPad: " + call + " failed: " + Marshal.PtrToStringUTF8(sdlGetError()));
        return false;
    }

    // The library MonoGame loads, looked for in MonoGame's order (FuncLoader.LoadLibraryExt): the app
    // folder's x64/ (x86/), its runtimes/linux-x64/native (MonoGame names that rid on every Linux; on arm64
    // that x64 copy does not load and the system's is used), the app folder, then the system's.
    static IntPtr loadSdl(out string from)
    {
        const string lib = "libSDL2-2.0.so.0";
        string dir = Path.GetDirectoryName(AppContext.BaseDirectory) ?? "./";
        string[] places =
        {
            Path.Combine(dir, Environment.Is64BitProcess ? "x64" : "x86", lib),
            Path.Combine(dir, "runtimes", "linux-x64", "native", lib),
            Path.Combine(dir, lib),
            lib,
        };
        foreach (string place in places)
        {
            IntPtr handle;
            if ((place == lib || File.Exists(place)) && NativeLibrary.TryLoad(place, out handle))
            {
                from = place;
                return handle;
            }
        }
        from = null;
        return IntPtr.Zero;
    }
}
