// Every character of CharacterInfo.xml; mon_lum is the player's own character.
public enum EnemyNameEnum
{
	mon_lum,
	mon_w1, mon_w2, mon_w3, mon_w5, mon_w6, mon_w11, mon_w12,
	mon_c1, mon_c2, mon_c3, mon_c5, mon_c11, mon_c13, mon_c14,
	mon_m1, mon_m2, mon_m3, mon_m4, mon_m7, mon_m11, mon_m12,
	obstacle_rock, obstacle_log,
	boss_golem, boss_yeti
}
