using System;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ZenvoLix.SSMConversation
{
    public struct Argument
    {
        readonly string Str;
        public Argument(String s)
        {
            // Strings containing a comma are rejected with ArgumentException, so no argument built
            // from a string holds one.
            if (s.Contains(","))
                throw new ArgumentException();
            this.Str = s;
        }
        public Argument(Int32 i)
        {
            this.Str = i.ToString(CultureInfo.InvariantCulture);
        }
        public Argument(Int64 l)
        {
            this.Str = l.ToString(CultureInfo.InvariantCulture);
        }
        public Argument(Double d)
        {
            this.Str = d.ToString("g", CultureInfo.InvariantCulture);
        }

        public static implicit operator Argument(String s)
        {
            return new Argument(s);
        }
        public static implicit operator Argument(Int32 i)
        {
            return new Argument(i);
        }
        public static implicit operator Argument(Int64 l)
        {
            return new Argument(l);
        }
        public static implicit operator Argument(Double d)
        {
            return new Argument(d);
        }

        /// <summary>
        /// One text can match several types: "3" passes for String, Int32, Int64 and Double. An
        /// enum matches only when the text parses as Int32 and that value is a defined member; any
        /// other type returns false.
        /// </summary>
        public Boolean IsType(Type type)
        {
            if (type == typeof(String))
                return this.IsString();
            if (type == typeof(Int32))
                return this.IsInteger();
            if (type == typeof(Int64))
                return this.IsLong();
            if (type == typeof(Double))
                return this.IsDouble();
            if (type.IsEnum && this.IsInteger())
                return Enum.IsDefined(type, this.ToInteger());

            return false;
        }

        public Boolean IsString()
        {
            return true;
        }

        public Boolean IsInteger()
        {
            Int32 dummy;
            return Int32.TryParse(this.Str, NumberStyles.Integer, CultureInfo.InvariantCulture, out dummy);
        }

        public Boolean IsLong()
        {
            Int64 dummy;
            return Int64.TryParse(this.Str, NumberStyles.Integer, CultureInfo.InvariantCulture, out dummy);
        }

        public Boolean IsDouble()
        {
            Double dummy;
            return Double.TryParse(this.Str, NumberStyles.Float, CultureInfo.InvariantCulture, out dummy);
        }

        public Boolean IsEnum<TEnum>() where TEnum : struct, IConvertible
        {
            if(!typeof(TEnum).IsEnum)
                throw new ArgumentException("");

            if (!this.IsInteger())
                return false;
            return Enum.IsDefined(typeof(TEnum), this.ToInteger());
        }


        /// <summary>
        /// Mirrors IsType. The parse calls throw FormatException or OverflowException when the text
        /// does not fit the type, so IsType should be checked first. Enum values are built from the
        /// integer without checking that they are defined.
        /// </summary>
        public Object ToType(Type type)
        {
            if (type == typeof(String))
                return this.ToString();
            if (type == typeof(Int32))
                return this.ToInteger();
            if (type == typeof(Int64))
                return this.ToLong();
            if (type == typeof(Double))
                return this.ToDouble();
            if(type.IsEnum)
                return Enum.ToObject(type, this.ToInteger());

            throw new FormatException();
        }

        public override string ToString()
        {
            return Str;
        }

        public Int32 ToInteger()
        {
            return Int32.Parse(this.Str, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public Int64 ToLong()
        {
            return Int64.Parse(this.Str, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public Double ToDouble()
        {
            return Double.Parse(this.Str, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        public TEnum ToEnum<TEnum>() where TEnum : struct, IConvertible
        {
            return (TEnum)Enum.ToObject(typeof(TEnum), this.ToInteger());
        }
    }

    static class ArgumentsExt
    {
        /// <summary>
        /// Returns true only when the counts are equal and each argument passes IsType for the type
        /// at the same position; two empty arrays match.
        /// </summary>
        public static Boolean TypeMatch(this Argument[] args, params Type[] types)
        {
            if (args.Length != types.Length)
                return false;
            return args.Zip(types, (a, t) => a.IsType(t))
                .All(i => i);
        }
    }

    public struct Command
    {
        public readonly String Cmd;
        public readonly Argument[] Args;
        public readonly MemoryStream RawCmd;

        public Command(String cmd, params Argument[] args)
        {
            Cmd = cmd;
            Args = args;
            RawCmd = null;
        }

        public Command(String cmd, MemoryStream rawCmd)
        {
            Cmd = cmd;
            Args = null;
            RawCmd = rawCmd;
        }

        /// <summary>
        /// Requires both argument arrays to be non-null, so commands built from a raw stream never
        /// compare equal. Arguments compare by their stored text.
        /// </summary>
        public Boolean Eq(Command otherCommand)
        {
            return Cmd == otherCommand.Cmd
                && (Args != null && otherCommand.Args != null && Args.SequenceEqual(otherCommand.Args));
        }
    }
}
