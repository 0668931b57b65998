/*
 * Lists size units in a byte-backed enum; Auto is zero, so an unset SizeUnit means Auto.
 */
using System;

namespace Windows4FendaToFileRepair.Helper
{
    public enum SizeUnit : byte
    {
        Auto,
        GB,
        MB,
        KB,
        Byte
    };
}
