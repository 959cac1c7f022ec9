/*
 * Sets six system-wide environment variables, through the Windows wmic tool, to absolute library
 * folders found two levels above the current working directory. One Process object is reused: only
 * its arguments change between runs, and each run is waited on and checked before the next starts.
 * The first failure stops the sequence and prints wmic's error.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.IO;

namespace ChangeEnvironment
{
    class Program
    {
        static void Main(string[] args)
        {
            // Relative paths resolve against the current working directory, not the executable's
            // folder: started in C:\work\proj\tool, this gives C:\work\Libraries\RENA\Sound\fmod.
            string s = Path.GetFullPath("..\\..\\Libraries\\RENA\\Sound\\fmod");
            StringBuilder sb = new StringBuilder();

            // StartInfo is set once here and reused; each later step only replaces Arguments
            // before calling Start again.
            Process p = new Process();
            p.StartInfo.FileName = "wmic";
            // wmic's errors are read back: a failed or unmatched run is shown as the error below.
            p.StartInfo.UseShellExecute = false;
            p.StartInfo.RedirectStandardError = true;
            Console.WriteLine(s);
            try
            {
                // The where clause selects the variable whose name is FMODSDK and whose username
                // is <system>, which is how WMI marks a system-wide variable; set changes the
                // value of a variable that already exists.
                p.StartInfo.Arguments = string.Format("environment where \"name='FMODSDK' and username='<system>'\" set variablevalue=\"{0}\"", s);
                p.Start();
                p.WaitForExit();
                // Checking before moving on means a failed step leaves every later variable
                // untouched.
                ThrowIfFailed(p);
                Console.WriteLine(string.Format("Add \"{0}\"", s));
                sb.AppendLine(s);
                //Second Instiruction
                s = Path.GetFullPath(@"..\..\Libraries\bullet");
                // The remaining five steps repeat the same start, wait and check pattern for the
                // other include folders.
                p.StartInfo.Arguments = string.Format("environment where \"name='RW_PATH_INC_BULLET' and username='<system>'\" set variablevalue=\"{0}\"", s);
                p.Start();
                p.WaitForExit();
                ThrowIfFailed(p);
                sb.AppendLine(s);
                //Third Instuction
                s = Path.GetFullPath(@"..\..\Libraries\curl-7.16.0\include");
                p.StartInfo.Arguments = string.Format("environment where \"name='RW_PATH_INC_CURL' and username='<system>'\" set variablevalue=\"{0}\"", s);
                p.Start();
                p.WaitForExit();
                ThrowIfFailed(p);
                sb.AppendLine(s);
                //fourth Instuction
                s = Path.GetFullPath(@"..\..\Libraries\luabind");
                p.StartInfo.Arguments = string.Format("environment where \"name='RW_PATH_INC_LUABIND' and username='<system>'\" set variablevalue=\"{0}\"", s);
                p.Start();
                p.WaitForExit();
                ThrowIfFailed(p);
                sb.AppendLine(s);
              
                //fifth Instuction
                s = Path.GetFullPath(@"..\..\Libraries\lua\src");
                p.StartInfo.Arguments = string.Format("environment where \"name='RW_PATH_INC_LUA' and username='<system>'\" set variablevalue=\"{0}\"", s);
                p.Start();
                p.WaitForExit();
                ThrowIfFailed(p);
                sb.AppendLine(s);

                //sixth Instuction
                s = Path.GetFullPath(@"..\..\Libraries\RENA");
                p.StartInfo.Arguments = string.Format("environment where \"name='RW_PATH_INC_RENA' and username='<system>'\" set variablevalue=\"{0}\"", s);
                p.Start();
                p.WaitForExit();
                ThrowIfFailed(p);
                sb.AppendLine(s);
            }
            catch (Exception ex)
            {
                // A wmic run that fails, or matches no variable, lands here too.
                Console.WriteLine(ex.Message);
                // Waiting for Enter keeps the console window open so the error can be read.
                Console.ReadLine();
            }
        }

        // Throws with the wmic call and wmic's own message when the finished run failed or wrote an error.
        static void ThrowIfFailed(Process p)
        {
            // ExitCode is read only after WaitForExit has returned; a Peek result of zero or more
            // means unread error text is waiting.
            if (p.ExitCode != 0 || p.StandardError.Peek() >= 0) throw new Exception(p.StartInfo.Arguments + ": " + p.StandardError.ReadToEnd().Trim());
        }
    }
}
