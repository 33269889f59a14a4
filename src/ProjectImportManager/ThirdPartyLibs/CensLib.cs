/*
 * Declares a COM interop enumeration of data store kinds, which the GUID and type identifier
 * attributes match to the same enum in its type library.
 */
using System;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MqDBTools404
{
    [Guid("AC25F5E6-4227-11D4-9703-00105AA730A1"), TypeIdentifier("ac25f5e1-4227-11d4-9703-00105aa730a1", "MqDBTools404.cenDataStoreType")]
    public enum cenDataStoreType
    {
        /// <summary>
        /// Each member is a distinct single bit, so no two values collide and they can be combined
        /// bitwise.
        /// </summary>
        cenAdmin = 2,
        cenAdminServer = 0x1000,
        cenAny = 0x8000,
        cenAuth = 0x20000,
        cenCenslibServer = 0x2000,
        cenCensusServer = 0x800,
        cenClientDB = 1,
        cenDat = 0x20,
        cenDef = 0x40,
        cenLibrary = 4,
        cenLicenses = 8,
        cenSecuredDB = 0x10000,
        cenSystemDB = 0x200,
        cenTemp = 0x4000,
        cenTemplateDB = 0x400,
        cenUsers = 0x10,
        cenUsr = 0x80,
        cenWeb = 0x100
    }
}
