using UnityEngine;

//一脚传球AI
public class PRIVORAPassOneHitAI : PRIVORAPassAI{
    // 初始化
    public PRIVORAPassOneHitAI() {
        
    }
} // public class PRIVORAPassOneHitAI : PRIVORAPassAI{
