/*
 * Gives each eAllianceRoles value the alias string that AllianceUserCell puts on its role label.
 * An unlisted value logs a warning and returns an empty string.
 */
using UnityEngine;
using selrizo;


public static class AllianceRolesExtensions 
{
    public static string Alias(this eAllianceRoles role)
    {
        string roleAlias = string.Empty;

        switch (role)
        {
            case eAllianceRoles.E_ADMIN:
                roleAlias = "E_ADMIN";
                break;
            case eAllianceRoles.E_MODERATOR:
                roleAlias = "E_MODERATOR";
                break;
            case eAllianceRoles.E_OWNER:
                roleAlias = "E_OWNER";
                break;
            case eAllianceRoles.E_ANTICIPANT:
                roleAlias = "E_ANTICIPANT";
                break;
            case eAllianceRoles.E_MEMBER:
                roleAlias = "E_MEMBER";
                break;
            default:
                Debug.LogWarning("Unknown Alliance Roles type!");
                break;
        }

        return roleAlias;
    }
}
