/*
 * Builds and checks signed string tickets. Generate cleans each piece, joins the pieces with a
 * configurable delimiter, then adds the timestamp ticks and one more delimiter. It signs that text
 * plus a secret with MD5Signature and appends the first MaxSigLength characters. Checking splits
 * on the same delimiter: the last piece is the signature and the second-to-last is the creation
 * ticks. The signature is then recomputed and the age compared with a configured expiry. The
 * delimiter is read from configuration on each call, so generating and checking must see the same
 * setting.
 */
using System;
using System.Text;
using System.Configuration;
using Jalrono.Util.Encryption;
using Jalrono.Util.Regex;

namespace Jalrono.Util.Security
{
    public class Ticket
    {
        private const string m_SECRET = "<TICKET_SECRET>";

        /// <summary>
        /// Generate and IsValidSignature both truncate to this length, so changing it makes every
        /// ticket already issued fail its check.
        /// </summary>
        private static int MaxSigLength
        {
            get { return 8; }
        }

        private static string Delimiter
        {
            get
            {                
                // With no setting the delimiter is a dot.
                return ConfigurationManager.AppSettings["AuthToken.Delimiter"] ?? ".";
            }
        }
        
        public static string Generate(string[] pieces, DateTime dt)
        {
            StringBuilder ticket = new StringBuilder();

            if (pieces == null || pieces.Length == 0)
                throw new ArgumentException("Argument cannot be null or zero-length!", "pieces");

            
            foreach (string piece in pieces)
            {
                // The delimiter is removed before the pattern is applied, so a piece cannot add
                // extra splits even if the delimiter is a letter or digit; with ".", "a.b" becomes
                // "ab".
                ticket.Append(RegexCache.Replace("[^0-9a-zA-Z]", piece.Replace(Delimiter, string.Empty) , string.Empty));
                ticket.Append(Delimiter);
            }
            ticket.Append(dt.Ticks.ToString()); // ends with delimiter AND a number!
            ticket.Append(Delimiter);
            // The signed text keeps its trailing delimiter; IsValidSignature rebuilds exactly this
            // text. For pieces {"bob"} and ticks 638000 it is "bob.638000.", and the ticket is
            // that text plus the truncated signature.
            string signature = Encryption.Encryption.MD5Signature(ticket + m_SECRET);
            // Min keeps Substring in range if the signature is shorter than MaxSigLength.
            signature = signature.Substring(0, System.Math.Min(MaxSigLength, signature.Length));
            return ticket + signature;
        }

        public static string Generate(string[] pieces)
        {
            return Generate(pieces, DateTime.Now);
        }
        
        public static int ExpirationInSeconds
        {
            get
            {
                int expiration;

                // A missing or non-numeric setting gives 0, which IsExpired treats as never
                // expiring.
                if (!int.TryParse(ConfigurationManager.AppSettings["Ticket.ExpirationInSeconds"] ?? "0", out expiration))
                    expiration = 0;

                return expiration;
            }
        }

        private static bool IsValidSignature(string[] pieces)
        {
            //check CreationTimestamp+Signature
            //Split by the delimiter. Last piece is our actual signature.
            //Everything else is the bit to compare it to.
            
            string givenSignature = pieces[pieces.Length - 1];
            // Joining all but the last piece and adding the delimiter reproduces the text Generate
            // signed.
            string ticket = string.Join(Delimiter, pieces, 0, pieces.Length - 1) + Delimiter;            

            string computed = Encryption.Encryption.MD5Signature(ticket + m_SECRET);            
            computed = computed.Substring(0, System.Math.Min(MaxSigLength, computed.Length));
            bool b = computed == givenSignature;

            return b;
        }

        public static bool IsValid(string ticket)
        {
            string[] pieces = Pieces(ticket);
            // A ticket without a numeric timestamp before its signature is not one that Generate made.
            long created;
            if (pieces.Length < 2 || !long.TryParse(pieces[pieces.Length - 2], out created))
                return false;
            // The ticket passes only if it is unexpired and its signature matches.
            return !IsExpired(pieces) && IsValidSignature(pieces);
        }
        
        public static bool IsExpired(string ticket)
        {
            return IsExpired(Pieces(ticket));
        }

        private static bool IsExpired(string[] pieces)
        {
            int expirationInSeconds = ExpirationInSeconds;
            // Zero or negative disables expiry.
            if (expirationInSeconds <= 0) return false;
            return Age(pieces) > TimeSpan.FromSeconds(expirationInSeconds);
        }

        private static string[] Pieces(string ticket)
        {
            // StringSplitOptions.None keeps empty pieces, so a piece that was emptied by cleaning
            // still holds its position.
            return ticket.Split(
                new string[] { Delimiter }, 
                StringSplitOptions.None
            );
        }

        private static long AgeInTicks(string[] pieces)
        {
            long now = DateTime.Now.Ticks;
            // This needs at least two pieces and a numeric second-to-last piece. IsValid checks
            // this first; the public Age, AgeInTicks and IsExpired wrappers do not.
            return now - Convert.ToInt64(pieces[pieces.Length - 2]);
        }
        
        public static long AgeInTicks(string ticket)
        {
            return AgeInTicks(Pieces(ticket));
        }

        private static TimeSpan Age(string[] pieces)
        {
            return TimeSpan.FromTicks(AgeInTicks(pieces));
        }

        public static TimeSpan Age(string ticket)
        {
            return Age(Pieces(ticket));
        }

        public static string OnePiece(string ticket, int i)
        {
            string[] pieces = Pieces(ticket);
            
            // Indexes count the timestamp and signature too; in "bob.638000.sig", index 0 is "bob"
            // and index 2 is "sig".
            if (i >= pieces.Length)
                throw new InvalidOperationException(string.Format("Invalid ticket piece requested {0}", i));

            return pieces[i];
        }
    }
}
