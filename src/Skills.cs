/*
 * Stores five integer skill levels and reports which skills rank highest. Values are copied into a
 * list in enum order, so a list index casts directly to a Type. ReturnMaxIds scans that list once
 * to find the top two indices. GetSkillValue maps a Type back to its field.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Skills {
    public enum Type {
        Thoughness,
        Alchemic,
        Greed,
        Agility,
        Will
    }

    public int thoughness;
    public int alchemic;
    public int greed;
    public int agility;
    public int will;

    List<int> skillsHelperList;


    #region Skills calculations

    public Type GetTopSkill() {
        var ints = GetHelperList();
        return (Type)ReturnMaxIds(ints)[0];
    }

    public Type GetSecondTopSkill() {
        var ints = GetHelperList();
        return (Type)ReturnMaxIds(ints)[1];
    }

    public int GetTopSkillValue() {
        return GetSkillValue(GetTopSkill());
    }

    public int GetSecondTopSkillValue() {
        return GetSkillValue(GetSecondTopSkill());
    }

    /// <summary>
    /// True when no skill exceeds 1.
    /// </summary>
    public bool isInitValue() {
        var ints = GetHelperList();

        foreach (var intValue in ints) {
            if (intValue > 1) return false;
        }

        return true;
    }

    public int GetSkillValue(Type type) {
        switch (type) {
            case Type.Thoughness:
                return thoughness;
            case Type.Alchemic:
                return alchemic;
            case Type.Greed:
                return greed;
            case Type.Agility:
                return agility;
            case Type.Will:
                return will;
            default:
                return 0;
        }
    }

    #endregion

    List<int> GetHelperList() {
        skillsHelperList = new List<int>();
        skillsHelperList.Add(thoughness);
        skillsHelperList.Add(alchemic);
        skillsHelperList.Add(greed);
        skillsHelperList.Add(agility);
        skillsHelperList.Add(will);

        return skillsHelperList;
    }

    /// <summary>
    /// Ties keep the earlier index as the maximum. For 3,5,5,1,2 the maximum is index 1, and index
    /// 2 becomes second because 5 is greater than 3, giving {1, 2}. With five equal values the
    /// result is {0, 1}.
    /// </summary>
    int[] ReturnMaxIds(List<int> intList) {
        int maxIndex = -1;
        int max = -1;

        int secondMaxIndex = -1;
        int secondMax = -1;

        for (int i = 0; i < intList.Count; i++) {
            if (i == 0) {
                max = intList[0];
                maxIndex = 0;
                continue;
            }

            if (intList[i] > max) {
                secondMax = max;
                secondMaxIndex = maxIndex;

                max = intList[i];
                maxIndex = i;
            } else if (intList[i] > secondMax) {
                secondMax = intList[i];
                secondMaxIndex = i;
            }
        }

        var res = new[] { maxIndex, secondMaxIndex };

        return res;
    }
}
